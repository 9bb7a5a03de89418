// Stand-in for the platform: commands an applet queues for the client (shown as text on the page).
using System;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A command for the page of the current view (Page.AddCommand); the page shows its Text in #messages.</summary>
    public abstract class PageCommand
    {
        /// <summary>CSS class of the command's line in #messages.</summary>
        public abstract string Kind { get; }
        public abstract string Text { get; }
        /// <summary>Control the command is about (decorated name), if any.</summary>
        public virtual string ControlID { get { return ""; } }
        /// <summary>Effect on the view's controls when queued.</summary>
        internal virtual Result Apply(VisualApplet applet) { return Result.Success; }
    }

    public class CmdSetFocus : PageCommand
    {
        private readonly string id;
        public CmdSetFocus(string controlId) { id = controlId; }
        public override string Kind { get { return "focus"; } }
        public override string ControlID { get { return id; } }
        public override string Text { get { return "Focus: " + id; } }
    }

    public class CmdSetValidationMsg : PageCommand
    {
        private readonly string id, msg;
        public CmdSetValidationMsg(string controlId, string message) { id = controlId; msg = message; }
        public override string Kind { get { return "validation"; } }
        public override string ControlID { get { return id; } }
        public override string Text { get { return id + ": " + msg; } }
    }

    public class CmdShowMessageBox : PageCommand
    {
        public enum MessageBoxType { OK, Info, Warning, Error }
        private readonly string msg;
        private readonly MessageBoxType type;
        public CmdShowMessageBox(string message, MessageBoxType type) { msg = message; this.type = type; }
        public override string Kind { get { return "messagebox"; } }
        public override string Text { get { return type + ": " + msg; } }
    }

    /// <summary>Shows tab tabName of the tab pane whose client ID is paneClientId.</summary>
    public class CmdSetCurrentTab : PageCommand
    {
        private readonly string pane, tab;
        public CmdSetCurrentTab(string paneClientId, string tabName) { pane = paneClientId; tab = tabName; }
        public override string Kind { get { return "currenttab"; } }
        public override string ControlID { get { return pane; } }
        public override string Text { get { return "Tab " + pane + ": " + tab; } }
        internal override Result Apply(VisualApplet applet)
        {
            applet.CurrentView.SetProp(applet.CurrentView.Resolve(pane) ?? pane, "CurrentTab", tab);
            return Result.Success;
        }
    }

    /// <summary>A message at the top of the page.</summary>
    public class CmdSetPageLevelMsg : PageCommand
    {
        private readonly string id, msg;
        private readonly bool isError;
        public CmdSetPageLevelMsg(string controlId, string message, bool error) { id = controlId; msg = message; isError = error; }
        public override string Kind { get { return "pagemessage"; } }
        public override string ControlID { get { return id; } }
        public override string Text { get { return (isError ? "Error: " : "") + msg; } }
    }

    /// <summary>Sets a client attribute of a control (see VisualApplet.SetControlAttribute).</summary>
    public class CmdSetControlAttribute : PageCommand
    {
        private readonly string id, attr;
        private readonly object value;
        public CmdSetControlAttribute(string controlId, string attribute, object value) { id = controlId; attr = attribute; this.value = value; }
        public override string Kind { get { return "attribute"; } }
        public override string ControlID { get { return id; } }
        public override string Text { get { return id + "." + attr + " = " + Converter.CastToString(value); } }
        internal override Result Apply(VisualApplet applet) { return applet.SetControlAttribute(id, attr, value); }
    }

    /// <summary>Shows or hides command commandId of the action button buttonId.</summary>
    public class CmdSetActionButtonCommandsVisibility : PageCommand
    {
        private readonly string button, command;
        private readonly bool visible;
        public CmdSetActionButtonCommandsVisibility(string buttonId, bool isActionButton, string commandId, bool visible) { button = buttonId; command = commandId; this.visible = visible; }
        public override string Kind { get { return "actionvisibility"; } }
        public override string ControlID { get { return button; } }
        public override string Text { get { return button + "." + command + (visible ? " shown" : " hidden"); } }
        internal override Result Apply(VisualApplet applet)
        {
            string id = applet.CurrentView.Resolve(button) ?? button;
            applet.CurrentView.SetProp(id, "cmd:" + command, visible);
            // The command is a control of the view (e.g. a button of the action bar): show or hide it.
            string item = applet.CurrentView.Resolve(command);
            if (item != null) applet.CurrentView.SetProp(item, "Visible", visible);
            return Result.Success;
        }
    }
}

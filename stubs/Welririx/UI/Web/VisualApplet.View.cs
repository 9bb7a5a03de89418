// Stand-in for the platform: the views of an applet, its child applets, and its access to the controls of the view.
using System;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
    /// <summary>An applet embedded in a view (e.g. behind an address control), found by its class name.</summary>
    public class VisualDelegate
    {
        public VisualDelegate(string moniker, VisualApplet applet) { Moniker = moniker; Applet = applet; }
        public string Moniker { get; private set; }
        public VisualApplet Applet { get; private set; }
    }

    public abstract partial class VisualApplet
    {
        private readonly Dictionary<string, ViewData> views = new Dictionary<string, ViewData>();
        private readonly List<string> modalStack = new List<string>();
        private readonly List<PageCommand> commands = new List<PageCommand>();
        private readonly List<Result> results = new List<Result>();
        private readonly List<VisualDelegate> children = new List<VisualDelegate>();
        private Welririx.UI.Web.Controls.Page detachedPage;
        private object[] returnValues = new object[0];

        /// <summary>The id the applet is kept under in the session (the ?view= of its pages).</summary>
        public string ViewId { get; internal set; }
        /// <summary>The view shown now (site path of a page or .ascx); null until one is recorded.</summary>
        public string ViewPath { get; private set; }
        /// <summary>The applet that called this one with CallChildApplet.</summary>
        public VisualApplet ParentApplet { get; internal set; }
        internal EventDelegate ParentDelegate;
        /// <summary>True once CloseView ran.</summary>
        public bool IsClosed { get; private set; }
        /// <summary>A child opened during this request, shown next.</summary>
        internal VisualApplet OpenedChild;
        /// <summary>The page running for this applet now, if any.</summary>
        internal Welririx.UI.Web.Controls.Page LivePage;

        internal ViewData CurrentView
        {
            get
            {
                string key = ViewPath ?? "";
                ViewData vd;
                if (!views.TryGetValue(key, out vd)) { vd = new ViewData(key); views[key] = vd; }
                return vd;
            }
        }

        /// <summary>The page of the current view, with AddCommand; outside a request a page that is not rendered.</summary>
        public Welririx.UI.Web.Controls.Page Page
        {
            get
            {
                if (LivePage != null) return LivePage;
                if (detachedPage == null) detachedPage = new Welririx.UI.Web.Controls.Page { Applet = this };
                return detachedPage;
            }
        }

        // ---- views -------------------------------------------------------------------------------

        /// <summary>Records url as the view; its first render runs InitialLoad.</summary>
        public Result SetViewPage(string url)
        {
            if (string.IsNullOrEmpty(url))
                return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No view page given.");
            ViewPath = Launcher.NormalizePath(url);
            views[ViewPath] = new ViewData(ViewPath);
            return Result.Success;
        }

        public Result OpenWindow(string url) { return SetViewPage(url); }
        /// <summary>Opens url as the view (the stand-in shows every window in the same browser tab).</summary>
        public Result OpenWindow(string url, int width, int height) { return SetViewPage(url); }

        /// <summary>Shows url over the current view; CloseModalView returns to it.</summary>
        public Result OpenModalWindow(string url, int width, int height, string title)
        {
            string back = ViewPath;
            Result r = SetViewPage(url);
            if (r.IsSuccess)
            {
                if (back != null) modalStack.Add(back);
                CurrentView.Title = title;
            }
            return r;
        }

        /// <summary>Leaves the modal view, then calls rule on this applet.</summary>
        public Result CloseModalView(string rule)
        {
            Result r = CloseModalView(false);
            return IsClosed ? r : r + InvokeRule(rule);
        }

        /// <summary>Leaves the modal view; with no modal view open, closes the applet (see CloseView).</summary>
        public Result CloseModalView(bool returnValues)
        {
            if (modalStack.Count == 0) return CloseView(returnValues);
            ViewPath = modalStack[modalStack.Count - 1];
            modalStack.RemoveAt(modalStack.Count - 1);
            return Result.Success;
        }

        /// <summary>The values the parent's delegate gets when this child closes with CloseView(true).</summary>
        protected void SetReturnValues(params object[] values) { returnValues = values ?? new object[0]; }

        public Result CloseView() { return CloseView(true); }

        /// <summary>A row picked in a child's grid with no select rule: the parent gets the grid state.</summary>
        internal Result ReturnSelection(GridState gs)
        {
            returnValues = new object[] { gs };
            return CloseView(true);
        }

        /// <summary>
        /// Closes the applet: CleanUpStateSettings, then, for a child, the parent's delegate gets the
        /// return values (none when returnValues is false) and the browser goes back to the parent.
        /// </summary>
        public Result CloseView(bool returnValues)
        {
            if (IsClosed) return Result.Success;
            IsClosed = true;
            CleanUpStateSettings();
            Launcher.Forget(this);
            if (ParentApplet != null && ParentDelegate != null)
            {
                Result r = ParentDelegate(returnValues ? this.returnValues : new object[0]);
                ParentApplet.AddResult(r);
            }
            return Result.Success;
        }

        /// <summary>Closes the applet and sends the browser to the home page.</summary>
        public Result ReturnToHomePage()
        {
            ParentDelegate = null;
            ParentApplet = null;
            return CloseView(false);
        }

        public Result SetViewTabTitle(string title)
        {
            CurrentView.Title = title;
            return Result.Success;
        }

        /// <summary>Loads the .ascx at url into tab key of the tab pane srcId and shows that tab.</summary>
        public virtual Result FillTab(string srcId, string key, string url)
        {
            TabPane pane = FindControl(srcId) as TabPane;
            if (pane == null)
                return new Result(this, ResultCodesApplet.NOCONTROLFound, ResultSeverity.Error, "No tab pane " + srcId + ".");
            TabPage page = pane.FindPage(key);
            if (page == null)
                return new Result(this, ResultCodesApplet.NOCONTROLFound, ResultSeverity.Error, "No tab " + key + " in " + srcId + ".");
            pane.CurrentTab = key;
            return page.LoadContent(url);
        }

        // ---- child applets -----------------------------------------------------------------------

        /// <summary>
        /// Opens appletClass like the launcher does (SetDefaultValues, then the InitView that fits
        /// initParams); when it closes or a row is picked, onClosed gets its values here.
        /// </summary>
        public Result CallChildApplet(string appletClass, EventDelegate onClosed, params object[] initParams)
        {
            VisualApplet child;
            Result r = Launcher.Launch(appletClass, initParams ?? new object[0], out child);
            if (child == null) return r;
            if (!r.IsSuccess || child.ViewPath == null || child.IsClosed)
            {
                Launcher.Forget(child);
                return r.IsSuccess ? r + new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, appletClass + " opened no view.") : r;
            }
            child.ParentApplet = this;
            child.ParentDelegate = onClosed;
            OpenedChild = child;
            return r;
        }

        /// <summary>Calls method on an embedded child applet.</summary>
        public Result CallChildApplet(VisualDelegate child, string method)
        {
            if (child == null) return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No child applet.");
            return child.Applet.InvokeRule(method);
        }

        /// <summary>Creates (once) the embedded child applet of class moniker; controls such as the address control call it.</summary>
        public VisualDelegate AddChildDelegate(string moniker)
        {
            VisualDelegate d = FindChild(moniker);
            if (d != null) return d;
            VisualApplet a = Launcher.Create(moniker);
            if (a == null) return null;
            a.ParentApplet = this;
            a.RunSetDefaultValues();
            d = new VisualDelegate(moniker, a);
            children.Add(d);
            return d;
        }

        public VisualDelegate FindChild(string moniker)
        {
            return children.Find(c => c.Moniker == moniker);
        }

        /// <summary>Reads a public property of an embedded child applet; null when it has none.</summary>
        public object GetDelegateProperty(VisualDelegate child, string propertyName)
        {
            if (child == null) return null;
            var p = child.Applet.GetType().GetProperty(propertyName);
            return p == null ? null : p.GetValue(child.Applet, null);
        }

        /// <summary>Asks each embedded child applet to check its value (ValidateApplet); their errors add up.</summary>
        public Result ValidateChildApplets()
        {
            Result r = Result.Success;
            foreach (VisualDelegate c in children) r += c.Applet.ValidateApplet();
            return r;
        }

        /// <summary>An embedded child checks the value it holds for its parent; nothing to check by default.</summary>
        protected internal virtual Result ValidateApplet() { return Result.Success; }

        /// <summary>Opens a search on moniker; the row picked goes to onClosed as a GridState with a cell named column.</summary>
        public Result OpenGenericSearchWindow(EventDelegate onClosed, bool modal, bool initialSearch, string moniker, string column)
        {
            return CallChildApplet(typeof(GenericSearchApplet).FullName, onClosed, moniker, column, initialSearch);
        }

        // ---- messages and commands ---------------------------------------------------------------

        /// <summary>Queues a command for the page of the current view.</summary>
        public Result AddCommand(PageCommand cmd)
        {
            if (cmd == null) return Result.Success;
            commands.Add(cmd);
            return cmd.Apply(this);
        }

        /// <summary>Keeps a result whose errors the next render shows.</summary>
        internal void AddResult(Result r) { if (r != null && !r.IsSuccess) results.Add(r); }

        internal List<PageCommand> TakeCommands() { var c = new List<PageCommand>(commands); commands.Clear(); return c; }
        internal List<Result> TakeResults() { var c = new List<Result>(results); results.Clear(); return c; }

        public Result OpenMessageBox(string message) { return OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.OK); }
        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type) { return AddCommand(new CmdShowMessageBox(message, type)); }
        public Result OpenErrorBox(Exception e) { return AddCommand(new CmdShowMessageBox(e == null ? "" : e.Message, CmdShowMessageBox.MessageBoxType.Error)); }
        /// <summary>Shows msg at the control target (a decorated name; "grid!Column" for a grid column).</summary>
        public Result SetValidationMessage(string target, string msg) { return AddCommand(new CmdSetValidationMsg(target, msg)); }

        // ---- controls of the view ----------------------------------------------------------------

        /// <summary>The control of the current view whose ID or decorated name is id; null if absent or no page is running.</summary>
        public Control FindControl(string id)
        {
            if (LivePage == null || string.IsNullOrEmpty(id) || LivePage.ServedPath != ViewPath) return null;
            return ControlTree.Find(LivePage, id);
        }

        /// <summary>Same as FindControl.</summary>
        public object GetByID(string id) { return FindControl(id); }

        /// <summary>The decorated name (client ID) of control id; null if the view has no such control.</summary>
        public string GetDecoratedName(string id)
        {
            Control c = FindControl(id);
            if (c != null) return c.ClientID;
            return CurrentView.Resolve(id);
        }

        private string ResolveName(string name)
        {
            Control c = FindControl(name);
            return c != null ? c.ClientID : CurrentView.Resolve(name);
        }

        private string ResolveContaining(string part)
        {
            if (string.IsNullOrEmpty(part)) return null;
            string exact = ResolveName(part);
            if (exact != null && CurrentView.KindOf(exact) != null) return exact;
            foreach (var kv in CurrentView.ValueControls) if (kv.Key.Contains(part)) return kv.Key;
            return null;
        }

        /// <summary>The value of a control: its text, "true"/"false" for a check box, the GridState of a grid; null if absent.</summary>
        public object GetControlValue(string name) { string id = ResolveName(name); return id == null ? null : CurrentView.Value(id); }

        public object GetControlValueContaining(string part) { string id = ResolveContaining(part); return id == null ? null : CurrentView.Value(id); }
        public T GetControlValueContaining<T>(string part) { object v = GetControlValueContaining(part); return v is T ? (T)v : default(T); }
        public T GetControlValContaining<T>(string part) { return GetControlValueContaining<T>(part); }

        /// <summary>Sets the value of a control; the next render shows it (Bind does not overwrite it).</summary>
        public Result SetControlValue(string name, object value) { return SetValueOf(ResolveName(name), name, value); }

        /// <summary>Sets the value of the control whose ID is part, else of the first whose decorated name contains it.</summary>
        public Result SetControlValueContaining(string part, object value) { return SetValueOf(ResolveContaining(part), part, value); }

        private Result SetValueOf(string clientId, string name, object value)
        {
            if (clientId == null || CurrentView.KindOf(clientId) == null)
                return new Result(this, ResultCodesApplet.NOCONTROLFound, ResultSeverity.Error, "No control " + name + " on the view.");
            if (CurrentView.KindOf(clientId) == "Grid")
                return Result.Success;
            CurrentView.SetProp(clientId, "Value", CurrentView.KindOf(clientId) == "CheckBox" ? (object)Converter.StringToBoolean(Converter.CastToString(value)) : ControlValue.Format(value));
            CurrentView.ExplicitSets.Add(clientId);
            return Result.Success;
        }

        /// <summary>Sets a client attribute of a control: "checked", "Required", "disabled", "readonly" or any other.</summary>
        public Result SetControlAttribute(string name, string attribute, object value)
        {
            string id = ResolveName(name);
            if (id == null)
                return new Result(this, ResultCodesApplet.NOCONTROLFound, ResultSeverity.Error, "No control " + name + " on the view.");
            switch ((attribute ?? "").ToLowerInvariant())
            {
                case "checked":
                    return SetValueOf(id, name, value);
                case "required":
                    CurrentView.SetProp(id, "Required", Converter.StringToBoolean(Converter.CastToString(value)));
                    break;
                case "disabled":
                    CurrentView.SetProp(id, "Enabled", !Converter.StringToBoolean(Converter.CastToString(value)));
                    break;
                case "enabled":
                    CurrentView.SetProp(id, "Enabled", Converter.StringToBoolean(Converter.CastToString(value)));
                    break;
                default:
                    CurrentView.SetProp(id, "attr:" + attribute, Converter.CastToString(value));
                    break;
            }
            return Result.Success;
        }

        /// <summary>Empties every value control of the view.</summary>
        public Result ClearControlValues()
        {
            Result r = Result.Success;
            foreach (var kv in CurrentView.ValueControls)
                if (kv.Value != "Grid") r += SetValueOf(kv.Key, kv.Key, kv.Value == "CheckBox" ? (object)false : "");
            return r;
        }

        /// <summary>Checks every Required control of the view; each empty one gets a validation message.</summary>
        public bool ValidatePageControls()
        {
            bool ok = true;
            foreach (var kv in CurrentView.ValueControls)
            {
                // The live control also knows the markup's Required and Enabled, which the store lacks.
                var live = FindControl(kv.Key) as StateControl;
                object req = live != null ? live.Required : CurrentView.GetProp(kv.Key, "Required");
                bool enabled = live != null ? live.Enabled : !(CurrentView.GetProp(kv.Key, "Enabled") is bool) || (bool)CurrentView.GetProp(kv.Key, "Enabled");
                if (req is bool && (bool)req && enabled && kv.Value != "Grid" && kv.Value != "CheckBox"
                    && Converter.CastToString(CurrentView.Value(kv.Key)).Trim().Length == 0)
                {
                    ok = false;
                    SetValidationMessage(kv.Key, "A value is required.");
                }
            }
            return ok;
        }

        /// <summary>Disables root and every control below it.</summary>
        public void DisableAllControls(Control root)
        {
            if (root == null) return;
            var wc = root as System.Web.UI.WebControls.WebControl;
            if (wc != null) wc.Enabled = false;
            foreach (Control c in root.Controls) DisableAllControls(c);
        }
    }
}

// Stand-in for the platform: helpers that add a page extension (a user control with its own component) to a view.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    public static class ServerControlUtils
    {
        /// <summary>The control with the highest tab index below controls (the last one on ties) and that index; none gives null and 0.</summary>
        public static Result FindLowestControl(ControlCollection controls, out Control control, out int tabIndex)
        {
            control = null;
            tabIndex = 0;
            foreach (Control c in controls)
            {
                var wc = c as WebControl;
                if (wc != null && wc.TabIndex >= tabIndex) { control = wc; tabIndex = wc.TabIndex; }
                Control inner; int innerIndex;
                FindLowestControl(c.Controls, out inner, out innerIndex);
                if (inner != null && innerIndex >= tabIndex) { control = inner; tabIndex = innerIndex; }
            }
            return Result.Success;
        }

        /// <summary>
        /// Loads the extension's user control (its ViewPath property) into parent under id; its controls
        /// take tab indexes from tabIndex on. errorFound tells whether the control could not be loaded.
        /// </summary>
        public static Result AddPageExtension(object extension, Control parent, string id, bool readOnly,
            object context, string prefix, ref int tabIndex, ref bool errorFound)
        {
            var pathProperty = extension == null ? null : extension.GetType().GetProperty("ViewPath");
            string path = pathProperty == null ? null : pathProperty.GetValue(extension, null) as string;
            errorFound = string.IsNullOrEmpty(path) || parent == null || parent.Page == null;
            if (errorFound)
                return new Result(null, VisualApplet.ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "The page extension has no control to load.");
            Control uc = parent.Page.LoadControl(Launcher.NormalizePath(path));
            uc.ID = id;
            parent.Controls.Add(uc);
            foreach (Control c in Welririx.UI.Web.Controls.Base.ControlTree.All(uc))
            {
                var wc = c as WebControl;
                if (wc == null) continue;
                wc.TabIndex = (short)tabIndex++;
                if (readOnly) wc.Enabled = false;
            }
            return Result.Success;
        }
    }
}

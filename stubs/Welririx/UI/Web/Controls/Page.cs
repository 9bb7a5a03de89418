// Stand-in for the platform: the page of an applet's view, which runs the page cycle.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// Page of a view. It finds its applet by ?view=&lt;id&gt;. First GET: InitialLoad, then the
    /// components are written into the controls with a Bind. Postback: the posted values go into the
    /// controls and the components, then the rule of the control that posted (__WXEVENT =
    /// "clientId|arg") runs by name on the applet. Errors and queued commands are shown in #messages.
    /// </summary>
    public class Page : System.Web.UI.Page
    {
        private bool redirected;

        public VisualApplet Applet { get; internal set; }
        internal bool StoreReady;
        /// <summary>The view path this request serves.</summary>
        internal string ServedPath;
        internal ViewData ViewStore { get { return Applet == null ? null : Applet.CurrentView; } }

        public string HeaderTitle { get; set; }

        /// <summary>File name of the applet's current view, e.g. "AssetLocationPopup.aspx".</summary>
        public string ViewPage
        {
            get { string p = Applet == null ? null : Applet.ViewPath; return p == null ? "" : p.Substring(p.LastIndexOf('/') + 1); }
        }

        public Result AddCommand(PageCommand cmd)
        {
            return Applet == null ? Result.Success : Applet.AddCommand(cmd);
        }

        /// <summary>The host page loads the .ascx view here.</summary>
        protected virtual void LoadViewContent() { }

        /// <summary>The view path this page shows: its own path.</summary>
        protected virtual string OwnViewPath { get { return Launcher.NormalizePath(Request.Path); } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Context == null) return;
            Applet = Launcher.Find(Request.QueryString["view"] ?? Request.Form["__WXVIEW"]);
            if (Applet == null || Applet.IsClosed) { Applet = null; return; }
            Applet.LivePage = this;
            ServedPath = Applet.ViewPath;
            LoadViewContent();
            StoreReady = true;
            RestoreDynamicContent();
            Rescan();
        }

        private void RestoreDynamicContent()
        {
            ViewData vd = ViewStore;
            foreach (var tab in new List<KeyValuePair<string, Dictionary<string, object>>>(vd.AddedTabs))
            {
                TabPane pane = ControlTree.Find(this, tab.Key) as TabPane;
                if (pane == null || pane.FindPage((string)tab.Value["ID"]) != null) continue;
                var page = new TabPage();
                foreach (var kv in tab.Value) if (kv.Key != "ID") page.Local[kv.Key] = kv.Value;
                page.ID = (string)tab.Value["ID"];
                pane.Controls.Add(page);
            }
            foreach (var content in new List<KeyValuePair<string, string>>(vd.Contents))
            {
                TabPage page = ControlTree.Find(this, content.Key) as TabPage;
                if (page != null) page.LoadContent(content.Value);
            }
        }

        /// <summary>Records the names and value controls of the view in the applet's store.</summary>
        internal void Rescan()
        {
            ViewData vd = ViewStore;
            if (vd == null || !StoreReady) return;
            vd.Names.Clear();
            vd.ValueControls.Clear();
            foreach (Control c in ControlTree.All(this))
            {
                if (c.ID == null || c == this) continue;
                string cid = c.ClientID;
                if (!vd.Names.ContainsKey(c.ID)) vd.Names[c.ID] = cid;
                vd.Names[cid] = cid;
                vd.Names[c.UniqueID] = cid;
                var v = c as IValueControl;
                if (v != null) vd.ValueControls.Add(new KeyValuePair<string, string>(cid, v.Kind));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Applet == null) return;
            if (!SameView(Applet.ViewPath)) { Go(Launcher.ViewUrl(Applet)); return; }
            Applet.AddResult(Applet.RunRetrieveStateSettings());
            if (Request.HttpMethod == "POST" && Request.Form["__WXVIEW"] == Applet.ViewId)
                ProcessPostBack();
            if (!Applet.IsClosed && Applet.OpenedChild == null && SameView(Applet.ViewPath) && Applet.CurrentView.NeedsInitialLoad)
            {
                Applet.CurrentView.NeedsInitialLoad = false;
                Applet.AddResult(Applet.RunInitialLoad());
            }
            VisualApplet next = Launcher.Next(Applet);
            if (next != Applet || !SameView(Applet.ViewPath))
                Go(next == null ? Launcher.HomePage : Launcher.ViewUrl(next));
        }

        private bool SameView(string path)
        {
            return path != null && string.Equals(path, OwnViewPath, StringComparison.OrdinalIgnoreCase);
        }

        private void Go(string url)
        {
            redirected = true;
            if (Applet != null) Applet.RunSaveStateSettings();
            Response.Redirect(url, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        private void ProcessPostBack()
        {
            var posted = new List<IValueControl>();
            foreach (Control c in ControlTree.All(this))
            {
                var v = c as IValueControl;
                if (v != null && v.LoadPosted(Request.Form)) posted.Add(v);
            }
            bool converted = true;
            foreach (IValueControl v in posted)
                if (v.Bind.Length > 0 && !BindPath.Write(Applet, v.Bind, v.Kind == "CheckBox" ? (object)((CheckBox)v).Checked : ((Control)v is TextValueControl ? ((TextValueControl)v).Text : ((SearchRange)v).From)))
                {
                    // A value that does not convert keeps its text, gets a message, and no rule runs.
                    converted = false;
                    ViewStore.ExplicitSets.Add(((Control)v).ClientID);
                    Applet.SetValidationMessage(((Control)v).ClientID, "The value is not valid.");
                }
            foreach (IValueControl v in posted) v.RaiseChanged();

            string ev = Request.Form["__WXEVENT"];
            if (string.IsNullOrEmpty(ev) || !converted) return;
            int bar = ev.IndexOf('|');
            string source = bar < 0 ? ev : ev.Substring(0, bar), arg = bar < 0 ? "" : ev.Substring(bar + 1);
            Control ctl = ControlTree.Find(this, source);
            if (ctl == null) { Applet.AddResult(new Result(this, VisualApplet.ResultCodesApplet.NOCONTROLFound, ResultSeverity.Error, "No control " + source + " on the view.")); return; }
            Applet.VContext.SourceID = ctl.ClientID;
            string rule = "";
            object[] args = new object[0];
            if (ctl is Button) rule = ((Button)ctl).EffectiveRule;
            else if (ctl is EditBox) rule = arg == "lookup" ? ((EditBox)ctl).LookupRule : ((EditBox)ctl).Rule;
            else if (ctl is TabPane)
            {
                var pane = (TabPane)ctl;
                TabPage page = pane.FindPage(arg);
                pane.CurrentTab = arg;
                if (page != null) { rule = page.Method; args = new object[] { arg }; }
            }
            else if (ctl is Grid)
            {
                var grid = (Grid)ctl;
                rule = grid.ApplyEvent(arg, Request.Form);
                if (rule.Length == 0 && arg.StartsWith("select:") && Applet.ParentApplet != null)
                {
                    Applet.AddResult(Applet.ReturnSelection(grid.State));
                    return;
                }
            }
            else if (ctl is StateControl) rule = ((StateControl)ctl).Rule;
            if (rule.Length > 0) Applet.AddResult(Applet.InvokeRule(rule, args));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (redirected) return;
            var html = new StringBuilder();
            html.Append("<script type=\"text/javascript\">function wxPost(el,ev){var f=el.form||document.forms[0];var h=document.createElement('input');h.type='hidden';h.name='__WXEVENT';h.value=ev;f.appendChild(h);f.submit();}</script>");
            if (Applet == null)
            {
                html.Append("<div id=\"messages\"><div class=\"wx-error\">No open view " + HttpUtility.HtmlEncode(Request.QueryString["view"]) + ".</div></div>");
            }
            else
            {
                Rescan();
                WriteComponentsIntoControls();
                ViewData vd = ViewStore;
                vd.ExplicitSets.Clear();
                html.Append("<input type=\"hidden\" name=\"__WXVIEW\" value=\"" + Applet.ViewId + "\" />");
                if (!string.IsNullOrEmpty(HeaderTitle)) html.Append("<h1 id=\"wx-header\">" + HttpUtility.HtmlEncode(HeaderTitle) + "</h1>");
                if (!string.IsNullOrEmpty(vd.Title)) html.Append("<h2 id=\"wx-tabtitle\">" + HttpUtility.HtmlEncode(vd.Title) + "</h2>");
                html.Append("<div id=\"messages\">");
                foreach (Result r in Applet.TakeResults())
                    foreach (Result err in r.Errors)
                        html.Append("<div class=\"wx-error\" data-code=\"" + err.Code + "\">Error " + err.Code + ": " + HttpUtility.HtmlEncode(err.Message) + "</div>");
                string focus = null;
                foreach (PageCommand c in Applet.TakeCommands())
                {
                    html.Append("<div class=\"wx-" + c.Kind + "\" data-control=\"" + HttpUtility.HtmlAttributeEncode(c.ControlID) + "\">" + HttpUtility.HtmlEncode(c.Text) + "</div>");
                    if (c is CmdSetFocus) focus = c.ControlID;
                }
                html.Append("</div>");
                if (focus != null)
                    html.Append("<script type=\"text/javascript\">window.onload=function(){var e=document.getElementById('" + HttpUtility.JavaScriptStringEncode(focus) + "');if(e&&e.focus)e.focus();};</script>");
            }
            Control host = (Control)Form ?? this;
            host.Controls.AddAt(0, new LiteralControl(html.ToString()));
        }

        /// <summary>Each control with a Bind shows its component's value, unless the applet set the control itself.</summary>
        private void WriteComponentsIntoControls()
        {
            ViewData vd = ViewStore;
            foreach (Control c in ControlTree.All(this))
            {
                var sc = c as StateControl;
                if (sc == null || sc.Bind.Length == 0 || vd.ExplicitSets.Contains(sc.ClientID)) continue;
                object value;
                if (!BindPath.TryRead(Applet, sc.Bind, out value)) continue;
                if (sc is Grid) BindPath.FillGrid((Grid)sc, value as System.Collections.IEnumerable);
                else if (sc is CheckBox) ((CheckBox)sc).Checked = value is bool && (bool)value;
                else if (sc is TextValueControl) ((TextValueControl)sc).Text = ControlValue.Format(value);
                else if (sc is Label) ((Label)sc).Text = ControlValue.Format(value);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!redirected) base.Render(writer);
        }

        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
            if (Applet != null && Applet.LivePage == this)
            {
                if (!redirected) Applet.RunSaveStateSettings();
                Applet.LivePage = null;
            }
        }
    }
}

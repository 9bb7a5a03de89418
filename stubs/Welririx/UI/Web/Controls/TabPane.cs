// Stand-in for the platform: tab pane and tab pages (only the current tab's content is shown).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A tab; clicking it runs its Method (the swap rule) with the tab's ID as keys[0].</summary>
    public class TabPage : StateControl
    {
        public string Title { get { string t = GetString("Title"); return t.Length > 0 ? t : ID; } set { Set("Title", value); } }
        /// <summary>The swap rule run when the tab is chosen.</summary>
        public string Method { get { return GetString("Method"); } set { Set("Method", value); } }
        public string Icon { get { return GetString("Icon"); } set { Set("Icon", value); } }
        public string AppletId { get { return GetString("AppletId"); } set { Set("AppletId", value); } }

        /// <summary>Replaces the tab's content with the .ascx at url (reloaded on every later request of the view).</summary>
        public Result LoadContent(string url)
        {
            if (Page == null) return new Result(this, 1, ResultSeverity.Error, "Tab " + ID + " is not on a page.");
            Controls.Clear();
            Control content = Page.LoadControl(Launcher.NormalizePath(url));
            content.ID = ID + "_content";
            Controls.Add(content);
            ViewData s = Store;
            if (s != null) s.Contents[ClientID] = url;
            var p = Page as Welririx.UI.Web.Controls.Page;
            if (p != null) p.Rescan();
            return Result.Success;
        }

        internal Dictionary<string, object> Snapshot()
        {
            var d = new Dictionary<string, object>(Local);
            d["ID"] = ID;
            return d;
        }
    }

    /// <summary>Tabs; the current one (CurrentTab, by tab ID) is shown.</summary>
    public class TabPane : StateControl
    {
        public class PageCollection : IEnumerable<TabPage>
        {
            private readonly TabPane pane;
            internal PageCollection(TabPane pane) { this.pane = pane; }

            /// <summary>Adds a tab at run time; it stays on the view for later requests.</summary>
            public void Add(TabPage page)
            {
                pane.Controls.Add(page);
                ViewData s = pane.Store;
                if (s != null) s.AddedTabs.Add(new KeyValuePair<string, Dictionary<string, object>>(pane.ClientID, page.Snapshot()));
            }

            public IEnumerator<TabPage> GetEnumerator() { return pane.Tabs.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        public PageCollection Pages { get { return new PageCollection(this); } }

        internal List<TabPage> Tabs
        {
            get { var l = new List<TabPage>(); foreach (Control c in Controls) if (c is TabPage) l.Add((TabPage)c); return l; }
        }

        protected override void AddParsedSubObject(object obj) { if (obj is TabPage) base.AddParsedSubObject(obj); }

        public TabPage FindPage(string id) { return Tabs.Find(t => t.ID == id); }

        public string CurrentTab
        {
            get { string t = GetString("CurrentTab"); if (t.Length == 0 && Tabs.Count > 0) t = Tabs[0].ID; return t; }
            set { Set("CurrentTab", value); }
        }

        protected override void Render(HtmlTextWriter w)
        {
            string current = CurrentTab;
            w.Write("<div id=\"" + ClientID + "\" class=\"wx-tabpane\"" + ExtraAttributes() + "><div class=\"wx-tabs\">");
            foreach (TabPage t in Tabs)
                if (t.Visible)
                    w.Write("<button type=\"submit\" name=\"__WXEVENT\" value=\"" + A(ClientID + "|" + t.ID) + "\" class=\"wx-tab" + (t.ID == current ? " wx-tab-current" : "") + "\">" + H(t.Title) + "</button>");
            w.Write("</div>");
            TabPage cur = FindPage(current);
            if (cur != null) cur.RenderControl(w);
            w.Write("</div>");
        }
    }
}

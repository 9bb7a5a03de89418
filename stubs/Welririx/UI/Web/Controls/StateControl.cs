// Stand-in for the platform: common base of the web client's controls, whose state lives in the applet.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls.Base
{
    /// <summary>A control that holds a value the page posts back (text, check, grid).</summary>
    internal interface IValueControl
    {
        /// <summary>EditBox, CheckBox, DropDownBox, AssetControl, HTMLComments, SearchRange or Grid.</summary>
        string Kind { get; }
        string Bind { get; }
        /// <summary>Reads the posted value into the view store; false when the form does not carry it.</summary>
        bool LoadPosted(NameValueCollection form);
        /// <summary>Raises the change event when the last LoadPosted changed the value.</summary>
        void RaiseChanged();
    }

    /// <summary>
    /// Base of the controls. Markup attributes are kept in the control; once the page has found its
    /// applet, every change (by the applet or a post) goes to the applet's store for the view, by
    /// client ID, so it lasts across requests and redirects.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public abstract class StateControl : WebControl
    {
        private readonly Dictionary<string, object> local = new Dictionary<string, object>();

        internal ViewData Store
        {
            get
            {
                var p = Page as Welririx.UI.Web.Controls.Page;
                return p != null && p.StoreReady ? p.ViewStore : null;
            }
        }

        internal Dictionary<string, object> Local { get { return local; } }

        protected object Get(string prop)
        {
            ViewData s = Store;
            object v;
            if (s != null && s.Props.TryGetValue(ClientID + "|" + prop, out v)) return v;
            return local.TryGetValue(prop, out v) ? v : null;
        }

        protected void Set(string prop, object value)
        {
            ViewData s = Store;
            if (s != null) s.SetProp(ClientID, prop, value);
            else local[prop] = value;
        }

        protected string GetString(string prop) { object v = Get(prop); return v == null ? "" : Convert.ToString(v); }
        protected bool GetBool(string prop, bool whenUnset) { object v = Get(prop); return v is bool ? (bool)v : whenUnset; }
        protected int GetInt(string prop) { object v = Get(prop); return v is int ? (int)v : 0; }

        public override bool Visible
        {
            get { object v = Get("Visible"); return v is bool ? (bool)v && (Parent == null || Parent.Visible) : base.Visible; }
            set { if (Store != null) Set("Visible", value); else base.Visible = value; }
        }

        public override bool Enabled
        {
            get { object v = Get("Enabled"); return v is bool ? (bool)v : base.Enabled; }
            set { if (Store != null) Set("Enabled", value); else base.Enabled = value; }
        }

        /// <summary>Name of the applet method called when this control posts back.</summary>
        public string Rule { get { return GetString("Rule"); } set { Set("Rule", value); } }
        /// <summary>Path "CompListID.Prop.Prop" of the component property shown in this control.</summary>
        public string Bind { get { return GetString("Bind"); } set { Set("Bind", value); } }
        /// <summary>Full class name of the component the control shows or searches.</summary>
        public string Moniker { get { return GetString("Moniker"); } set { Set("Moniker", value); } }
        public bool Required { get { return GetBool("Required", false); } set { Set("Required", value); } }
        /// <summary>Caption shown before the control.</summary>
        public string Label { get { return GetString("Label"); } set { Set("Label", value); } }

        protected static string H(object s) { return HttpUtility.HtmlEncode(Convert.ToString(s)); }
        protected static string A(object s) { return HttpUtility.HtmlAttributeEncode(Convert.ToString(s)); }

        /// <summary>Attributes set by SetControlAttribute and the markup's unknown attributes.</summary>
        protected string ExtraAttributes()
        {
            var sb = new System.Text.StringBuilder();
            foreach (string k in Attributes.Keys) sb.Append(' ').Append(k).Append("=\"").Append(A(Attributes[k])).Append('"');
            ViewData s = Store;
            if (s != null)
                foreach (var kv in s.Props)
                    if (kv.Key.StartsWith(ClientID + "|attr:"))
                        sb.Append(' ').Append(kv.Key.Substring(ClientID.Length + 6)).Append("=\"").Append(A(kv.Value)).Append('"');
            if (Required) sb.Append(" data-required=\"true\"");
            if (!Enabled) sb.Append(" disabled=\"disabled\"");
            if (Bind.Length > 0) sb.Append(" data-bind=\"").Append(A(Bind)).Append('"');
            return sb.ToString();
        }

        protected string LabelHtml() { return Label.Length > 0 ? "<label for=\"" + ClientID + "\">" + H(Label) + "</label> " : ""; }

        /// <summary>A submit button that posts event "clientId|arg".</summary>
        protected string PostButton(string arg, string text)
        {
            return "<button type=\"submit\" name=\"__WXEVENT\" value=\"" + A(ClientID + "|" + arg) + "\">" + H(text) + "</button>";
        }

        protected string PostScript(string arg) { return "wxPost(this,'" + ClientID + "|" + arg + "')"; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\" class=\"wx-" + GetType().Name.ToLowerInvariant() + "\"" + ExtraAttributes() + ">");
            RenderChildren(writer);
            writer.Write("</div>");
        }
    }

    /// <summary>Base of the controls with one posted text value.</summary>
    public abstract class TextValueControl : StateControl, IValueControl
    {
        public virtual string Kind { get { return GetType().Name; } }

        public string Text
        {
            get { object v = Get("Value"); return v == null ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }
            set { Set("Value", value ?? ""); }
        }

        bool IValueControl.LoadPosted(NameValueCollection form)
        {
            string v = form[ClientID];
            if (v == null) return false;
            changed = Text != v;
            Text = v;
            return true;
        }

        private bool changed;
        void IValueControl.RaiseChanged() { if (changed) { changed = false; OnTextChanged(EventArgs.Empty); } }

        public event EventHandler TextChanged;
        protected virtual void OnTextChanged(EventArgs e) { if (TextChanged != null) TextChanged(this, e); }
    }

    /// <summary>Finding controls by raw ID or decorated name, and formatting values for controls.</summary>
    internal static class ControlTree
    {
        public static Control Find(Control root, string name)
        {
            // IDs match without case, as ASP.NET's FindControl does.
            if (root.ID != null && (Same(root.ID, name) || Same(root.ClientID, name) || Same(root.UniqueID, name))) return root;
            if (!root.HasControls()) return null;
            foreach (Control c in root.Controls)
            {
                Control f = Find(c, name);
                if (f != null) return f;
            }
            return null;
        }

        private static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        public static IEnumerable<Control> All(Control root)
        {
            yield return root;
            if (!root.HasControls()) yield break;
            foreach (Control c in root.Controls)
                foreach (Control d in All(c)) yield return d;
        }
    }

    internal static class ControlValue
    {
        /// <summary>Text shown for a value: dates as yyyy-MM-dd[ HH:mm:ss], no date as "", a component as its key.</summary>
        public static string Format(object v)
        {
            if (v is DateTime)
            {
                var d = (DateTime)v;
                if (d == Welririx.Core.Business.NullDefault.DateTimeDefault) return "";
                return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return Converter.CastToString(v);
        }
    }
}

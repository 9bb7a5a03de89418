// Stand-in for the platform: the web client's controls (plain HTML rendering; state kept in the applet).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using Welririx.AssetManagement;
using Welririx.Core;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Text box. Rule runs when its text changes; LookupRule adds a "..." button that runs that rule.</summary>
    public class EditBox : TextValueControl
    {
        public string LookupRule { get { return GetString("LookupRule"); } set { Set("LookupRule", value); } }
        /// <summary>"MultiLine" renders a text area.</summary>
        public string TextMode { get { return GetString("TextMode"); } set { Set("TextMode", value); } }

        protected override void Render(HtmlTextWriter w)
        {
            string change = Rule.Length > 0 ? " onchange=\"" + PostScript("change") + "\"" : "";
            w.Write("<span class=\"wx-editbox\">" + LabelHtml());
            if (TextMode == "MultiLine")
                w.Write("<textarea id=\"" + ClientID + "\" name=\"" + ClientID + "\"" + ExtraAttributes() + change + ">" + H(Text) + "</textarea>");
            else
                w.Write("<input type=\"text\" id=\"" + ClientID + "\" name=\"" + ClientID + "\" value=\"" + A(Text) + "\"" + ExtraAttributes() + change + " />");
            if (LookupRule.Length > 0 && Enabled) w.Write(PostButton("lookup", "..."));
            w.Write("</span>");
        }
    }

    /// <summary>Asset picker: the asset ID as text, limited to an asset type, a list of types or an asset list.</summary>
    public class AssetControl : EditBox
    {
        public int AssetTypeCode { get { return GetInt("AssetTypeCode"); } set { Set("AssetTypeCode", value); } }
        /// <summary>Comma-separated asset type codes the picker offers.</summary>
        public string AssetTypeList { get { return GetString("AssetTypeList"); } set { Set("AssetTypeList", value); } }
        public string AssetListID { get { return GetString("AssetListID"); } set { Set("AssetListID", value); } }
        public override string Kind { get { return "AssetControl"; } }

        /// <summary>
        /// A new ID typed in a picker limited to asset types (AssetTypeList, else the types of
        /// AssetListID, else AssetTypeCode) whose Bind ends in ".ID" on an asset: that asset is
        /// loaded with the stored asset of the ID and one of those types, or keeps only the ID when none.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            var page = Page as Page;
            object owner;
            if (page == null || page.Applet == null || !Bind.EndsWith(".ID")
                || !BindPath.TryRead(page.Applet, Bind.Substring(0, Bind.Length - 3), out owner) || !(owner is IAsset)) return;
            var types = new List<string>(AssetTypeList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            if (types.Count == 0) foreach (IAssetType t in AssetList.TypesOf(AssetListID)) types.Add(t.AssetType.ToString());
            if (types.Count == 0 && AssetTypeCode != 0) types.Add(AssetTypeCode.ToString());
            if (types.Count == 0) return;
            var asset = (IAsset)owner;
            string id = Text.Trim();
            foreach (string type in types)
            {
                asset.Clear();
                asset.ID = id;
                asset.AssetType.AssetType = Converter.CastToInt(type);
                Result found = asset.LoadAssetByIDandType();
                if (found.IsSuccess && !found.IsNoDataFound) return;
            }
            asset.Clear();
            asset.ID = id;
        }
    }

    /// <summary>Comment text area.</summary>
    public class HTMLComments : TextValueControl
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<span class=\"wx-htmlcomments\">" + LabelHtml() + "<textarea id=\"" + ClientID + "\" name=\"" + ClientID + "\"" + ExtraAttributes() + ">" + H(Text) + "</textarea></span>");
        }
    }

    /// <summary>Drop-down list; its items come from AddItem.</summary>
    public class DropDownBox : TextValueControl
    {
        /// <summary>The items as (text, value) pairs.</summary>
        public List<KeyValuePair<string, string>> Items
        {
            get { return Get("Items") as List<KeyValuePair<string, string>> ?? new List<KeyValuePair<string, string>>(); }
        }

        public void AddItem(string text, string value) { var items = new List<KeyValuePair<string, string>>(Items); items.Add(new KeyValuePair<string, string>(text, value)); Set("Items", items); }
        public void ClearItems() { Set("Items", new List<KeyValuePair<string, string>>()); }

        protected override void Render(HtmlTextWriter w)
        {
            string change = Rule.Length > 0 ? " onchange=\"" + PostScript("change") + "\"" : "";
            w.Write("<span class=\"wx-dropdownbox\">" + LabelHtml() + "<select id=\"" + ClientID + "\" name=\"" + ClientID + "\"" + ExtraAttributes() + change + "><option value=\"\"></option>");
            foreach (var it in Items)
                w.Write("<option value=\"" + A(it.Value) + "\"" + (it.Value == Text ? " selected=\"selected\"" : "") + ">" + H(it.Key) + "</option>");
            w.Write("</select></span>");
        }
    }

    /// <summary>Check box. Rule runs when it is clicked.</summary>
    public class CheckBox : StateControl, IValueControl
    {
        public string Kind { get { return "CheckBox"; } }
        public bool Checked { get { return GetBool("Value", false); } set { Set("Value", value); } }
        public string Text { get { return GetString("Text"); } set { Set("Text", value); } }

        bool IValueControl.LoadPosted(NameValueCollection form)
        {
            if (form[ClientID + "$shown"] == null) return false;
            Checked = Converter.StringToBoolean(form[ClientID]);
            return true;
        }

        void IValueControl.RaiseChanged() { }

        protected override void Render(HtmlTextWriter w)
        {
            string click = Rule.Length > 0 ? " onclick=\"" + PostScript("click") + "\"" : "";
            w.Write("<span class=\"wx-checkbox\">" + LabelHtml() + "<input type=\"checkbox\" id=\"" + ClientID + "\" name=\"" + ClientID + "\" value=\"true\"" + (Checked ? " checked=\"checked\"" : "") + ExtraAttributes() + click + " />");
            if (Enabled) w.Write("<input type=\"hidden\" name=\"" + ClientID + "$shown\" value=\"1\" />");
            if (Text.Length > 0) w.Write(" " + H(Text));
            w.Write("</span>");
        }
    }

    /// <summary>From/To criteria of a search on the Bind path.</summary>
    public class SearchRange : StateControl, IValueControl
    {
        public string Kind { get { return "SearchRange"; } }
        public string From { get { return GetString("Value"); } set { Set("Value", value); } }
        public string To { get { return GetString("To"); } set { Set("To", value); } }

        bool IValueControl.LoadPosted(NameValueCollection form)
        {
            if (form[ClientID + "$from"] == null) return false;
            From = form[ClientID + "$from"];
            To = form[ClientID + "$to"] ?? "";
            return true;
        }

        void IValueControl.RaiseChanged() { }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<span class=\"wx-searchrange\" id=\"" + ClientID + "\"" + ExtraAttributes() + ">" + LabelHtml()
                + "<input type=\"text\" name=\"" + ClientID + "$from\" value=\"" + A(From) + "\" /> - "
                + "<input type=\"text\" name=\"" + ClientID + "$to\" value=\"" + A(To) + "\" /></span>");
        }
    }

    /// <summary>Push button. Rule runs when it is clicked; a predefined button has a default text.</summary>
    public class Button : StateControl
    {
        public enum PredefinedButtons { Custom, Create, BTN_EDIT, Save, Search, Clear, Close, Cancel, Ok }

        public PredefinedButtons PredefinedType
        {
            get { object v = Get("PredefinedType"); return v is PredefinedButtons ? (PredefinedButtons)v : PredefinedButtons.Custom; }
            set { Set("PredefinedType", value); }
        }

        public string Text { get { string t = GetString("Text"); return t.Length > 0 ? t : (PredefinedType == PredefinedButtons.BTN_EDIT ? "Edit" : PredefinedType.ToString()); } set { Set("Text", value); } }

        /// <summary>The rule to run: Rule, or for a Search button without one, PerformSearch.</summary>
        internal string EffectiveRule { get { return Rule.Length == 0 && PredefinedType == PredefinedButtons.Search ? "PerformSearch" : Rule; } }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<button type=\"submit\" id=\"" + ClientID + "\" name=\"__WXEVENT\" value=\"" + A(ClientID + "|") + "\"" + ExtraAttributes() + ">" + H(Text) + "</button>");
        }
    }

    /// <summary>A row of buttons; Items are its Buttons.</summary>
    public class NavigationBar : StateControl
    {
        public IEnumerable<Button> Items
        {
            get { var list = new List<Button>(); foreach (Control c in Controls) if (c is Button) list.Add((Button)c); return list; }
        }
    }

    /// <summary>Framed group of controls with a title.</summary>
    public class GroupBox : StateControl
    {
        public string GroupBoxTitle { get { return GetString("GroupBoxTitle"); } set { Set("GroupBoxTitle", value); } }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<fieldset id=\"" + ClientID + "\" class=\"wx-groupbox\"" + ExtraAttributes() + "><legend>" + H(GroupBoxTitle) + "</legend>");
            RenderChildren(w);
            w.Write("</fieldset>");
        }
    }

    /// <summary>Plain area of controls.</summary>
    public class GroupArea : StateControl { }

    /// <summary>Layout area of a search view (criteria and result grid).</summary>
    public class SearchGridLayout : StateControl { }

    /// <summary>Attachments of the component shown (the stand-in lists none).</summary>
    public class AttachmentsCtl : StateControl { }

    /// <summary>A piece of markup; with a Rule its Text is a link that runs the rule.</summary>
    public class TextTemplate : StateControl
    {
        public string Text { get { return GetString("Text"); } set { Set("Text", value); } }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<div id=\"" + ClientID + "\" class=\"wx-texttemplate\"" + ExtraAttributes() + ">");
            if (Rule.Length > 0 && Enabled) w.Write(PostButton("click", Text.Length > 0 ? Text : ID));
            else if (Text.Length > 0) w.Write(H(Text));
            RenderChildren(w);
            w.Write("</div>");
        }
    }

    /// <summary>Text; with a Bind it shows the bound value.</summary>
    public class Label : StateControl
    {
        public string Text { get { return GetString("Text"); } set { Set("Text", value); } }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<span id=\"" + ClientID + "\" class=\"wx-label\"" + ExtraAttributes() + ">" + H(Text) + "</span>");
        }
    }
}

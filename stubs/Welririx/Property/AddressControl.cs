// Stand-in for the platform: the address entry control, backed by the embedded AddressFullApplet.
using System;
using System.Collections.Specialized;
using System.Web.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.Property
{
	/// <summary>
	/// Address entry. Its value (the Bind) is the address key, kept in a hidden field; the user types
	/// the address text in the visible box, which goes to the embedded AddressFullApplet.
	/// </summary>
	public class AddressControl : TextValueControl, IValueControl
	{
		private const string _childMoniker = "Welririx.Property.AddressFullApplet";

		public override string Kind { get { return "AddressControl"; } }

		private string TextBoxName { get { return ClientID + "_SearchEdit_Street"; } }

		private AddressFullApplet Child
		{
			get
			{
				var page = Page as Welririx.UI.Web.Controls.Page;
				VisualDelegate d = page == null || page.Applet == null ? null : page.Applet.AddChildDelegate(_childMoniker);
				return d == null ? null : d.Applet as AddressFullApplet;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AddressFullApplet child = Child;
		}

		bool IValueControl.LoadPosted(NameValueCollection form)
		{
			string typed = form[TextBoxName];
			if (typed == null) return false;
			AddressFullApplet child = Child;
			if (child != null)
			{
				child.AddressText = typed;
				child.GetExistingAddress();
				Text = child.PrimaryKey > 1 ? child.PrimaryKey.ToString() : "";
			}
			return true;
		}

		void IValueControl.RaiseChanged() { }

		/// <summary>The typed text, or the text of the address whose key the control holds.</summary>
		private string DisplayText()
		{
			AddressFullApplet child = Child;
			if (child != null && !string.IsNullOrEmpty(child.AddressText)) return child.AddressText;
			int key;
			if (!int.TryParse(Text, out key) || key <= 1) return "";
			var address = new Address { AddressKey = key };
			string text = "";
			if (address.LoadByKey().IsSuccess) address.AsString(ref text);
			return text;
		}

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<span class=\"wx-addresscontrol\" id=\"" + ClientID + "_box\">" + LabelHtml());
			w.Write("<input type=\"hidden\" id=\"" + ClientID + "\" name=\"" + ClientID + "\" value=\"" + A(Text) + "\" />");
			w.Write("<input type=\"text\" id=\"" + TextBoxName + "\" name=\"" + TextBoxName + "\" value=\"" + A(DisplayText()) + "\"" + ExtraAttributes() + " />");
			w.Write("</span>");
		}
	}
}

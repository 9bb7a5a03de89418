// Stand-in for the platform: the address entry control, backed by the embedded AddressFullApplet.
using System;
using System.Collections.Specialized;
using System.Web.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.Property
{
	/// <summary>
	/// Address entry. Its value (the Bind) is the address key, kept in a hidden field; the user types
	/// the address text in the inner box "SearchEdit_Street" (a value control of the view, so clearing
	/// the view's values clears it), which goes to the embedded AddressFullApplet.
	/// </summary>
	public class AddressControl : TextValueControl, IValueControl, INamingContainer
	{
		private const string _childMoniker = "Welririx.Property.AddressFullApplet";

		private readonly EditBox textBox = new EditBox { ID = "SearchEdit_Street" };

		public override string Kind { get { return "AddressControl"; } }

		private AddressFullApplet Child
		{
			get
			{
				var page = Page as Welririx.UI.Web.Controls.Page;
				VisualDelegate d = page == null || page.Applet == null ? null : page.Applet.AddChildDelegate(_childMoniker);
				return d == null ? null : d.Applet as AddressFullApplet;
			}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Controls.Add(textBox);
		}

		/// <summary>Creates the child applet, so that the applet finds it (FindChild) in its rules, and tells it where its box is.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AddressFullApplet child = Child;
			if (child != null) child.BoxID = ClientID;
		}

		/// <summary>The typed text goes to the child, which looks the address up; the control's value is the key found ("" when none).</summary>
		bool IValueControl.LoadPosted(NameValueCollection form)
		{
			string typed = form[textBox.ClientID];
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

		/// <summary>Unless the user typed other text, the box shows the text of the address whose key the control holds.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (textBox.Text.Length > 0 && textBox.Text != GetString("ShownText")) return;
			int key;
			string text = "";
			if (int.TryParse(Text, out key) && key > 1)
			{
				var address = new Address { AddressKey = key };
				if (address.LoadByKey().IsSuccess) address.AsString(ref text);
			}
			textBox.Text = text;
			Set("ShownText", text);
		}

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<span class=\"wx-addresscontrol\" id=\"" + ClientID + "_box\">" + LabelHtml());
			w.Write("<input type=\"hidden\" id=\"" + ClientID + "\" name=\"" + ClientID + "\" value=\"" + A(Text) + "\" />");
			RenderChildren(w);
			w.Write("</span>");
		}
	}
}

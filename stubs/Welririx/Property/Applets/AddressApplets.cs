// Stand-in for the platform: the property module's address applets (the address entry child and the address viewer).
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.Property
{
	/// <summary>
	/// The child applet behind an address entry control: the control writes the typed address into
	/// AddressText; GetExistingAddress finds the stored address with that text.
	/// </summary>
	public class AddressFullApplet : VisualApplet
	{
		private const string _addressMoniker = "Welririx.Property.Address";

		/// <summary>The address as typed, e.g. "12 Main St, Springfield".</summary>
		public string AddressText { get; set; }

		/// <summary>Key of the address found by GetExistingAddress; 1 (no address) when none.</summary>
		public int PrimaryKey { get; private set; } = 1;

		/// <summary>Client ID of the address control, where a refusal is shown.</summary>
		public string BoxID { get; set; }

		/// <summary>Refuses typed text that matches no stored address, with its message at the address box.</summary>
		protected internal override Result ValidateApplet()
		{
			if (TotalLengthAddress == 0 || PrimaryKey > 1) return Result.Success;
			ParentApplet.SetValidationMessage(BoxID, "The address is not known.");
			return new Result(this, 1, ResultSeverity.Error, "The address \"" + AddressText.Trim() + "\" is not known.");
		}

		/// <summary>Length of the typed address; 0 when nothing was typed.</summary>
		public int TotalLengthAddress { get { return (AddressText ?? "").Trim().Length; } }

		/// <summary>Sets PrimaryKey to the stored address whose text equals AddressText (case and spacing aside).</summary>
		public Result GetExistingAddress()
		{
			PrimaryKey = 1;
			string typed = Normalize(AddressText);
			if (typed.Length == 0) return Result.Success;
			foreach (IComponent comp in Store.Search(_addressMoniker, new DBOperativeCollection()))
			{
				IAddress address = comp as IAddress;
				if (address == null) continue;
				string text = "";
				address.AsString(ref text);
				if (Normalize(text) == typed)
				{
					PrimaryKey = address.AddressKey;
					return Result.Success;
				}
			}
			return Result.NoDataFound;
		}

		private static string Normalize(string text)
		{
			return string.Join(" ", (text ?? "").ToUpperInvariant().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		}
	}

	/// <summary>Shows one address ("Address") read-only; closing returns its key.</summary>
	public class AddressViewerApplet : VisualApplet
	{
		private const string _address = "Address";

		public Result InitView(int addressKey)
		{
			IAddress address = NewComponent<IAddress>();
			if (address == null)
				return new Result(this, 1, ResultSeverity.Error, "Cannot create an address.");
			address.AddressKey = addressKey;
			Result result = address.LoadByKey();
			if (!result.IsSuccess) return result;
			if (result.IsNoDataFound)
				return new Result(this, 2, ResultSeverity.Error, "No address " + addressKey + ".");
			CompList.Add(address, _address);
			SetReturnValues(addressKey);
			return result + SetViewPage(PagePath + "/AddressViewer.aspx");
		}

		public Result CloseRule()
		{
			return CloseView(true);
		}
	}
}

// Stand-in for the platform: helpers the base module's asset applets share.
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagementApplet.Utility
{
	public static class AssetUtil
	{
		/// <summary>Table of the units of measure: Row Type (LENGTH, WEIGHT, TIME…), Code, Description.</summary>
		public const string UOMTable = "Welririx.AssetManagement.UnitOfMeasure";

		/// <summary>Reads the units of measure that UOM drop-down boxes offer; an error when none are defined.</summary>
		public static Result LoadUOMDocument()
		{
			if (Store.GetRows(UOMTable).Count > 0) return Result.Success;
			return new Result(null, 1, ResultSeverity.Error, "No units of measure are defined.");
		}

		/// <summary>Fills the applet's drop-down box ddbId with the units of one category; an absent box is skipped.</summary>
		public static Result LoadUOMDropDownBox(VisualApplet applet, string ddbId, string uomType)
		{
			DropDownBox ddb = applet.FindControl(ddbId) as DropDownBox;
			if (ddb == null) return Result.Success;
			ddb.ClearItems();
			foreach (var row in Store.GetRows(UOMTable))
				if (row.ContainsKey("Type") && row["Type"] == uomType)
					ddb.AddItem(row.ContainsKey("Description") ? row["Description"] : row["Code"], row["Code"]);
			return Result.Success;
		}
	}
}

// Stand-in for the platform: helpers the base module's asset applets share.
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.AssetManagementApplet.Utility
{
	public static class AssetUtil
	{
		/// <summary>Reads the units of measure that UOM drop-down boxes offer.</summary>
		public static Result LoadUOMDocument()
		{
			throw new NotImplementedException();
		}

		/// <summary>Fills the applet's drop-down box ddbId with the units of one category; an absent box is skipped.</summary>
		public static Result LoadUOMDropDownBox(VisualApplet applet, string ddbId, string uomType)
		{
			throw new NotImplementedException();
		}
	}
}

using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// Popup that lists the unit types defined for one asset type. The text the caller passes
    /// starts as the search criterion; choosing a row closes the popup and returns the unit type
    /// code as the first value.
    /// </summary>
    public class AgencyUnitTypePopupApplet : SearchApplet
    {
        /// <summary>Appended to PagePath to locate the view that this applet hosts.</summary>
        private const string _unitTypePopup = "/AgencyUnitTypePopup.ascx";
        private const string _assetTypeCode = "AssetTypeCode";
        private const string _currentValue = "CurrentUnitType";
        /// <summary>The criterion edit box and the results grid of the view.</summary>
        private const string _criteria = "ebUnitType";
        private const string _grid = "gUnitTypes";
        /// <summary>ID of the grid column that holds the code returned to the caller.</summary>
        private const string _codeColumn = "colCode";

        protected override string m_MONIKER { get { return "Welririx.AssetManagement.AssetTypeUnitType"; } }

        public Result InitView(int assetType, string current)
        {
            SaveStateValue(_assetTypeCode, assetType);
            SaveStateValue(_currentValue, current);
            return InitView(true, true, PagePath + _unitTypePopup);
        }

        protected override Result InitialLoad()
        {
            EditBox criteria = FindControl(_criteria) as EditBox;
            if (criteria != null)
            {
                criteria.Text = GetStateValue<string>(_currentValue) ?? "";
            }
            return base.InitialLoad();
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_assetTypeCode);
            ClearStateValue(_currentValue);
        }

        /// <summary>Every search is limited to the unit types of the asset type given to InitView.</summary>
        protected override Result PerformSearch(DBOperativeCollection oWhere, bool substitute)
        {
            if (oWhere == null)
            {
                oWhere = new DBOperativeCollection();
            }
            oWhere.Add(new IDOperativeByCommonID("AssetManagement", "AssetTypeUnitType.AssetType.AssetType", ComparisonOperator.Equal, GetStateValue<int>(_assetTypeCode)));
            return base.PerformSearch(oWhere, substitute);
        }

        /// <summary>Returns the code of the selected row; with no row selected nothing is returned.</summary>
        public override Result SelectRule()
        {
            Grid grid = FindControl(_grid) as Grid;
            if (grid != null && grid.State.SelectedRows.Count > 0)
            {
                SetReturnValues(Converter.CastToString(grid.State.SelectedRows[0].Cells[_codeColumn].Value));
                return CloseView(true);
            }
            return CloseView(false);
        }
    }
}

using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// Popup that lists the codes of one kind (unit types, component types) defined for one asset
    /// type. The text the caller passes starts as the search criterion; choosing a row closes the
    /// popup and returns the code as the first value. The view and its controls are named after the
    /// kind: Agency{kind}Popup.ascx, criterion box eb{kind}, results grid g{kind}s.
    /// </summary>
    public abstract class AgencyCodePopupApplet : SearchApplet
    {
        private const string _assetTypeCode = "AssetTypeCode";
        /// <summary>ID of the grid column that holds the code returned to the caller.</summary>
        private const string _codeColumn = "colCode";

        private readonly string _kind;
        private readonly string _filterModule;
        private readonly string _filterPath;

        /// <param name="kind">Name of the kind of code, e.g. "UnitType".</param>
        /// <param name="filterModule">Module of the listed component.</param>
        /// <param name="filterPath">Property path from the listed component to its asset type code.</param>
        protected AgencyCodePopupApplet(string kind, string filterModule, string filterPath)
        {
            _kind = kind;
            _filterModule = filterModule;
            _filterPath = filterPath;
        }

        private string CurrentValueKey { get { return "Current" + _kind; } }

        public Result InitView(int assetType, string current)
        {
            SaveStateValue(_assetTypeCode, assetType);
            SaveStateValue(CurrentValueKey, current);
            return InitView(true, true, PagePath + "/Agency" + _kind + "Popup.ascx");
        }

        protected override Result InitialLoad()
        {
            EditBox criteria = FindControl("eb" + _kind) as EditBox;
            if (criteria != null)
            {
                criteria.Text = GetStateValue<string>(CurrentValueKey) ?? "";
            }
            return base.InitialLoad();
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_assetTypeCode);
            ClearStateValue(CurrentValueKey);
        }

        /// <summary>Every search is limited to the codes of the asset type given to InitView.</summary>
        protected override Result PerformSearch(DBOperativeCollection oWhere, bool substitute)
        {
            if (oWhere == null)
            {
                oWhere = new DBOperativeCollection();
            }
            oWhere.Add(new IDOperativeByCommonID(_filterModule, _filterPath, ComparisonOperator.Equal, GetStateValue<int>(_assetTypeCode)));
            return base.PerformSearch(oWhere, substitute);
        }

        /// <summary>Returns the code of the selected row; with no row selected nothing is returned.</summary>
        public override Result SelectRule()
        {
            Grid grid = FindControl("g" + _kind + "s") as Grid;
            if (grid != null && grid.State.SelectedRows.Count > 0)
            {
                SetReturnValues(Converter.CastToString(grid.State.SelectedRows[0].Cells[_codeColumn].Value));
                return CloseView(true);
            }
            return CloseView(false);
        }
    }
}

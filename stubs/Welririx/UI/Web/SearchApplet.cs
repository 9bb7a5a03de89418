// Stand-in for the platform: the search applet (criteria controls, a results grid, a moniker to search).
using System;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.UI.Web
{
    /// <summary>
    /// Searches the components of a moniker (m_MONIKER, else the Moniker of the view's results grid).
    /// Criteria: each value control of the view whose Bind starts with the moniker's class name (or
    /// m_BIND) and has a value (Like "%text%" for text, Equal otherwise; a SearchRange gives Between).
    /// Results go into the results grid (the first Grid with a Moniker, else the first Grid); as a child
    /// applet, selecting a row returns that grid's GridState to the parent.
    /// </summary>
    public abstract class SearchApplet : VisualApplet
    {
        private const string _initialSearch = "Search.InitialSearch";

        /// <summary>Full class name of the components searched; by default the results grid's Moniker.</summary>
        protected virtual string m_MONIKER { get { return null; } }
        /// <summary>First segment of the criteria and column Binds besides the moniker's class name.</summary>
        protected virtual string m_BIND { get { return null; } }

        public override Result InitView(string viewPath) { return InitView(false, true, viewPath); }
        public virtual Result InitView(bool modal, string viewPath) { return InitView(modal, true, viewPath); }

        /// <summary>Records the view; with initialSearch the first render runs the search.</summary>
        public virtual Result InitView(bool modal, bool initialSearch, string viewPath)
        {
            SaveStateValue(_initialSearch, initialSearch);
            return SetViewPage(viewPath);
        }

        /// <summary>Runs the first search when InitView asked for it.</summary>
        protected override Result InitialLoad()
        {
            Result r = Result.Success;
            if (GetStateValue<bool>(_initialSearch)) r += PerformSearch();
            return r;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_initialSearch);
        }

        /// <summary>Searches again with the view's criteria, through the virtual PerformSearch(where, substitute).</summary>
        public virtual Result PerformSearch() { return PerformSearch(null, false); }

        public Result PerformSearchAddingWhereOps(DBOperativeCollection where) { return PerformSearch(where, false); }

        /// <summary>Searches with where plus the view's criteria (where alone when substitute), and fills the results grid.</summary>
        protected virtual Result PerformSearch(DBOperativeCollection where, bool substitute)
        {
            Grid grid = ResultsGrid();
            string moniker = m_MONIKER;
            if (string.IsNullOrEmpty(moniker) && grid != null) moniker = grid.Moniker;
            if (string.IsNullOrEmpty(moniker))
                return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No moniker to search.");
            string shortName = moniker.Substring(moniker.LastIndexOf('.') + 1);
            var ops = new DBOperativeCollection();
            if (!substitute)
            {
                List<DBOperative> criteria = Criteria(moniker, shortName);
                if (criteria == null) return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "A search value is not valid.");
                ops.AddRange(criteria);
            }
            if (where != null) ops.AddRange(where);
            IList<IComponent> found = Store.Search(moniker, ops);
            GridState gs = grid != null ? grid.State : null;
            if (gs == null) return Result.Success;
            BindPath.FillGrid(gs, grid.KeyColumn, found, m_BIND ?? shortName);
            return found.Count == 0 ? Result.NoDataFound : Result.Success;
        }

        /// <summary>Returns the results grid's state to the parent and closes (a results grid's OnRowSelectRuleId may name it).</summary>
        public virtual Result SelectRule()
        {
            Grid grid = ResultsGrid();
            SetReturnValues(grid == null ? new object[0] : new object[] { grid.State });
            return CloseView(true);
        }

        /// <summary>Closes without a selection.</summary>
        public virtual Result CancelRule() { return CloseView(false); }

        private Grid ResultsGrid()
        {
            if (LivePage == null) return null;
            Grid first = null;
            foreach (Control c in ControlTree.All(LivePage))
            {
                var g = c as Grid;
                if (g == null) continue;
                if (g.Moniker.Length > 0) return g;
                if (first == null) first = g;
            }
            return first;
        }

        /// <summary>The view's criteria; null when an end of a range does not convert (it gets a message at its box).</summary>
        private List<DBOperative> Criteria(string moniker, string shortName)
        {
            var ops = new List<DBOperative>();
            bool valid = true;
            if (LivePage == null) return ops;
            string module = moniker.StartsWith("Welririx.") ? moniker.Substring(9) : moniker;
            module = module.Substring(0, Math.Max(0, module.LastIndexOf('.')));
            foreach (Control c in ControlTree.All(LivePage))
            {
                var sc = c as StateControl;
                if (sc == null || sc is Grid || !(sc is IValueControl)) continue;
                string bind = sc.Bind;
                int dot = bind.IndexOf('.');
                if (dot <= 0) continue;
                string first = bind.Substring(0, dot);
                if (first != shortName && first != m_BIND) continue;
                string path = shortName + bind.Substring(dot);
                if (sc is SearchRange)
                {
                    var range = (SearchRange)sc;
                    object sample, from, to;
                    if (range.From.Length == 0 && range.To.Length == 0) continue;
                    // Both ends take the type of the property searched (text when it cannot be reached).
                    Type type = BindPath.TryWalk(ServerApplication.NewComponent(moniker), path.Split('.'), 1, out sample) && sample != null ? sample.GetType() : typeof(string);
                    if (RangeEnd(range.From, type, out from) && RangeEnd(range.To, type, out to))
                        ops.Add(new IDOperativeByCommonID(module, path, ComparisonOperator.Between, from, to));
                    else
                    {
                        valid = false;
                        SetValidationMessage(range.ClientID, "The value is not valid.");
                    }
                }
                else if (sc is CheckBox)
                {
                    if (((CheckBox)sc).Checked) ops.Add(new IDOperativeByCommonID(module, path, ComparisonOperator.Equal, true));
                }
                else
                {
                    string text = ((TextValueControl)sc).Text.Trim();
                    if (text.Length == 0) continue;
                    ops.Add(sc is DropDownBox
                        ? new IDOperativeByCommonID(module, path, ComparisonOperator.Equal, text)
                        : new IDOperativeByCommonID(module, path, ComparisonOperator.Like, "%" + text + "%"));
                }
            }
            return valid ? ops : null;
        }

        /// <summary>An end of a range converted to type (an empty end stays empty); false when it does not convert.</summary>
        private static bool RangeEnd(string text, Type type, out object value)
        {
            value = text;
            return text.Trim().Length == 0 || BindPath.TryConvert(text, type, out value);
        }
    }

    /// <summary>The search OpenGenericSearchWindow opens: one criterion and one result column on a property path.</summary>
    public class GenericSearchApplet : SearchApplet
    {
        public const string ViewPage = "/Welririx/GenericSearch.ascx";

        protected override string m_MONIKER { get { return GetStateValue<string>("Generic.Moniker"); } }

        public Result InitView(string moniker, string column, bool initialSearch)
        {
            SaveStateValue("Generic.Moniker", moniker);
            SaveStateValue("Generic.Column", column);
            return InitView(true, initialSearch, ViewPage);
        }

        protected override Result InitialLoad()
        {
            string column = GetStateValue<string>("Generic.Column");
            var criteria = FindControl("ebCriteria") as EditBox;
            if (criteria != null) { criteria.Bind = column; criteria.Label = column; }
            var col = FindControl("colValue") as GridColumn;
            if (col != null) { col.Bind = column; col.Title = column; }
            return base.InitialLoad();
        }
    }
}

// Stand-in for the platform: the grid control and the grid state the applet reads and edits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls.Base;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// The rows of a grid and the edits posted on it. Cells are found by column ID or by the column's
    /// Bind path. The editor row (key "_EDITOR_RECORD_") holds the values typed for a new row.
    /// </summary>
    public class GridState
    {
        public const string EditorRecord = "_EDITOR_RECORD_";

        public class Column
        {
            public Column(string name, string bind) { Name = name; Bind = bind ?? ""; }
            public string Name { get; private set; }
            public string Bind { get; private set; }
        }

        public class Cell
        {
            public object Value { get; set; }
        }

        public class CellCollection
        {
            private readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
            private readonly GridState owner;
            internal CellCollection(GridState owner) { this.owner = owner; }

            /// <summary>The cell of a column (by ID or Bind path); a column never set gives a cell with a null value.</summary>
            public Cell this[string name]
            {
                get
                {
                    Cell c;
                    string key = owner.ColumnKey(name);
                    if (!cells.TryGetValue(key, out c)) { c = new Cell(); cells[key] = c; }
                    return c;
                }
            }

            internal IEnumerable<string> Keys { get { return cells.Keys; } }
        }

        public class GridRow
        {
            internal GridRow(GridState owner, object key) { Key = key; Cells = new CellCollection(owner); }
            /// <summary>The row's key (the component key, or the value of the grid's KeyColumn).</summary>
            public object Key { get; internal set; }
            public string RowKey { get { return Convert.ToString(Key, System.Globalization.CultureInfo.InvariantCulture); } }
            public CellCollection Cells { get; private set; }
        }

        public class GridRowCollection : IEnumerable<GridRow>
        {
            private readonly List<GridRow> rows = new List<GridRow>();
            public int Count { get { return rows.Count; } }
            public GridRow this[int index] { get { return rows[index]; } }
            internal void Add(GridRow r) { rows.Add(r); }
            internal void Clear() { rows.Clear(); }
            internal void Remove(GridRow r) { rows.Remove(r); }
            internal GridRow Find(string rowKey) { return rows.Find(r => r.RowKey == rowKey); }
            public IEnumerator<GridRow> GetEnumerator() { return rows.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return rows.GetEnumerator(); }
        }

        public class ColumnCollection : IEnumerable<Column>
        {
            private readonly List<Column> cols = new List<Column>();
            /// <summary>The column whose ID or Bind is name; null if none.</summary>
            public Column this[string name] { get { return cols.Find(c => c.Name == name) ?? cols.Find(c => c.Bind == name && c.Bind.Length > 0); } }
            internal void Set(List<Column> list) { cols.Clear(); cols.AddRange(list); }
            public IEnumerator<Column> GetEnumerator() { return cols.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return cols.GetEnumerator(); }
        }

        public GridState()
        {
            Rows = new GridRowCollection();
            AddedRows = new GridRowCollection();
            UpdatedRows = new GridRowCollection();
            SelectedRows = new GridRowCollection();
            DeletedKeys = new List<object>();
            Columns = new ColumnCollection();
            EditorRow = new GridRow(this, EditorRecord);
        }

        public ColumnCollection Columns { get; private set; }
        public GridRowCollection Rows { get; private set; }
        public GridRowCollection AddedRows { get; private set; }
        public GridRowCollection UpdatedRows { get; private set; }
        public GridRowCollection SelectedRows { get; private set; }
        public List<object> DeletedKeys { get; private set; }
        public GridRow EditorRow { get; private set; }
        /// <summary>Set by Refresh: the grid reloads its rows from its Bind at the next render.</summary>
        public bool NeedsRefresh { get; private set; }

        internal string ColumnKey(string name)
        {
            Column c = Columns[name];
            return c != null ? c.Name : name;
        }

        /// <summary>Adds an empty row with this key; returns the row key.</summary>
        public string AddRow(object key)
        {
            var r = new GridRow(this, key);
            Rows.Add(r);
            return r.RowKey;
        }

        internal GridRow NewDataRow(object key)
        {
            var r = new GridRow(this, key);
            Rows.Add(r);
            return r;
        }

        public Result SetCellData(string rowKey, string column, object value)
        {
            GridRow r = rowKey == EditorRecord ? EditorRow : Rows.Find(rowKey);
            if (r == null) return new Result(this, 1, ResultSeverity.Error, "No grid row " + rowKey + ".");
            r.Cells[column].Value = value;
            return Result.Success;
        }

        public Result SetCellValue(string rowKey, Column column, string value)
        {
            return column == null ? new Result(this, 1, ResultSeverity.Error, "No grid column.") : SetCellData(rowKey, column.Name, value);
        }

        /// <summary>Takes the pending edits into the rows: updates applied, deleted rows dropped, added rows appended.</summary>
        public Result AcceptEdits()
        {
            foreach (GridRow u in UpdatedRows)
            {
                GridRow r = Rows.Find(u.RowKey);
                if (r != null) foreach (string k in u.Cells.Keys) r.Cells[k].Value = u.Cells[k].Value;
            }
            foreach (object k in DeletedKeys)
            {
                GridRow r = Rows.Find(Convert.ToString(k, System.Globalization.CultureInfo.InvariantCulture));
                if (r != null) Rows.Remove(r);
            }
            foreach (GridRow a in AddedRows) Rows.Add(a);
            AddedRows.Clear();
            UpdatedRows.Clear();
            DeletedKeys.Clear();
            EditorRow = new GridRow(this, EditorRecord);
            return Result.Success;
        }

        public Result Refresh(bool reload)
        {
            NeedsRefresh = reload;
            return Result.Success;
        }

        internal void Refreshed() { NeedsRefresh = false; }

        public void ClearData()
        {
            Rows.Clear();
            SelectedRows.Clear();
        }

        /// <summary>Copies a posted row's cells (inputs "clientId$rowKey$column") into row.</summary>
        internal void ReadPosted(GridRow row, string clientId, NameValueCollection form)
        {
            foreach (Column c in Columns)
            {
                string v = form[clientId + "$" + row.RowKey + "$" + c.Name];
                if (v != null) row.Cells[c.Name].Value = v;
            }
        }

        internal GridRow CopyOf(GridRow src)
        {
            var r = new GridRow(this, src.Key);
            foreach (string k in src.Cells.Keys) r.Cells[k].Value = src.Cells[k].Value;
            return r;
        }
    }

    /// <summary>A column of a grid: its ID names the cell, Bind the property shown (relative to the row's component).</summary>
    [ParseChildren(true)]
    public class GridColumn : StateControl
    {
        public string Title { get { return GetString("Title"); } set { Set("Title", value); } }
        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>
    /// Grid. Rows come from its Bind (a collection of components), from a search (Moniker) or from
    /// AddRow. Editable adds inputs, Update/Delete per row and an Add row (AllowUpdate false shows the
    /// rows as text with no Update, AllowAdd false leaves out the Add row); Selectable a Select per row.
    /// Each action posts back and runs OnRowAddRuleId / OnRowUpdateRuleId / OnRowDeleteRuleId / OnRowSelectRuleId.
    /// </summary>
    public class Grid : StateControl, IValueControl
    {
        public string Kind { get { return "Grid"; } }
        public bool Editable { get { return GetBool("Editable", false); } set { Set("Editable", value); } }
        public bool Selectable { get { return GetBool("Selectable", false); } set { Set("Selectable", value); } }
        /// <summary>ID of the column whose value is the row key; by default the component key.</summary>
        public string KeyColumn { get { return GetString("KeyColumn"); } set { Set("KeyColumn", value); } }
        public string OnRowAddRuleId { get { return GetString("OnRowAddRuleId"); } set { Set("OnRowAddRuleId", value); } }
        public string OnRowUpdateRuleId { get { return GetString("OnRowUpdateRuleId"); } set { Set("OnRowUpdateRuleId", value); } }
        public string OnRowDeleteRuleId { get { return GetString("OnRowDeleteRuleId"); } set { Set("OnRowDeleteRuleId", value); } }
        public string OnRowSelectRuleId { get { return GetString("OnRowSelectRuleId"); } set { Set("OnRowSelectRuleId", value); } }
        public bool EditorAutoClose { get { return GetBool("EditorAutoClose", true); } set { Set("EditorAutoClose", value); } }
        public bool AllowUpdate { get { return GetBool("AllowUpdate", true); } set { Set("AllowUpdate", value); } }
        public bool AllowAdd { get { return GetBool("AllowAdd", true); } set { Set("AllowAdd", value); } }
        public int EditAccessID { get { return GetInt("EditAccessID"); } set { Set("EditAccessID", value); } }
        public int DeleteAccessID { get { return GetInt("DeleteAccessID"); } set { Set("DeleteAccessID", value); } }
        public int AddAccessID { get { return GetInt("AddAccessID"); } set { Set("AddAccessID", value); } }

        protected override void AddParsedSubObject(object obj) { if (obj is GridColumn) base.AddParsedSubObject(obj); }

        public List<GridColumn> GridColumns
        {
            get { var l = new List<GridColumn>(); foreach (Control c in Controls) if (c is GridColumn) l.Add((GridColumn)c); return l; }
        }

        /// <summary>The grid's state (kept in the applet once the page runs).</summary>
        public GridState State
        {
            get
            {
                ViewData s = Store;
                GridState gs = s != null ? s.Grid(ClientID) : (GridState)(Local.ContainsKey("State") ? Local["State"] : (Local["State"] = new GridState()));
                var cols = new List<GridState.Column>();
                foreach (GridColumn c in GridColumns) cols.Add(new GridState.Column(c.ID, c.Bind));
                gs.Columns.Set(cols);
                return gs;
            }
        }

        public string AddRow(object key) { return State.AddRow(key); }
        public Result SetCellData(string rowKey, string column, object value) { return State.SetCellData(rowKey, column, value); }

        bool IValueControl.LoadPosted(NameValueCollection form)
        {
            GridState gs = State;
            gs.ReadPosted(gs.EditorRow, ClientID, form);
            return false;
        }

        void IValueControl.RaiseChanged() { }

        /// <summary>Applies a posted action ("add", "update:key", "delete:key", "select:key"); returns the rule to run.</summary>
        internal string ApplyEvent(string arg, NameValueCollection form)
        {
            GridState gs = State;
            string action = arg, key = "";
            int colon = arg.IndexOf(':');
            if (colon >= 0) { action = arg.Substring(0, colon); key = arg.Substring(colon + 1); }
            GridState.GridRow row = gs.Rows.Find(key);
            // The page shows no edit a rule left pending (the editor row re-posts its values), so an
            // add, update or delete carries only this request's edit.
            if (action != "select") { gs.AddedRows.Clear(); gs.UpdatedRows.Clear(); gs.DeletedKeys.Clear(); }
            switch (action)
            {
                case "add":
                    GridState.GridRow added = gs.CopyOf(gs.EditorRow);
                    added.Key = null;
                    gs.AddedRows.Add(added);
                    return OnRowAddRuleId;
                case "update":
                    if (row == null) return "";
                    GridState.GridRow upd = gs.CopyOf(row);
                    gs.ReadPosted(upd, ClientID, form);
                    gs.UpdatedRows.Add(upd);
                    return OnRowUpdateRuleId;
                case "delete":
                    if (row == null) return "";
                    gs.DeletedKeys.Add(row.Key);
                    return OnRowDeleteRuleId;
                case "select":
                    gs.SelectedRows.Clear();
                    if (row != null) gs.SelectedRows.Add(row);
                    return OnRowSelectRuleId;
            }
            return "";
        }

        protected override void Render(HtmlTextWriter w)
        {
            GridState gs = State;
            List<GridColumn> cols = GridColumns;
            w.Write("<table id=\"" + ClientID + "\" class=\"wx-grid\"" + ExtraAttributes() + "><tr>");
            foreach (GridColumn c in cols) if (c.Visible) w.Write("<th>" + H(c.Title.Length > 0 ? c.Title : c.ID) + "</th>");
            w.Write("<th></th></tr>");
            foreach (GridState.GridRow r in gs.Rows)
            {
                w.Write("<tr data-key=\"" + A(r.RowKey) + "\">");
                foreach (GridColumn c in cols)
                {
                    if (!c.Visible) continue;
                    string v = ControlValue.Format(r.Cells[c.ID].Value);
                    if (Editable && Enabled && AllowUpdate) w.Write("<td><input type=\"text\" name=\"" + A(ClientID + "$" + r.RowKey + "$" + c.ID) + "\" value=\"" + A(v) + "\" /></td>");
                    else w.Write("<td>" + H(v) + "</td>");
                }
                w.Write("<td>");
                if (Selectable) w.Write(PostButton("select:" + r.RowKey, "Select"));
                if (Editable && Enabled && AllowUpdate) w.Write(PostButton("update:" + r.RowKey, "Update"));
                if (Editable && Enabled) w.Write(PostButton("delete:" + r.RowKey, "Delete"));
                w.Write("</td></tr>");
            }
            if (Editable && Enabled && AllowAdd)
            {
                w.Write("<tr class=\"wx-grid-editor\">");
                foreach (GridColumn c in cols)
                    if (c.Visible) w.Write("<td><input type=\"text\" name=\"" + A(ClientID + "$" + GridState.EditorRecord + "$" + c.ID) + "\" value=\"" + A(ControlValue.Format(gs.EditorRow.Cells[c.ID].Value)) + "\" /></td>");
                w.Write("<td>" + PostButton("add", "Add") + "</td></tr>");
            }
            w.Write("</table>");
        }
    }
}

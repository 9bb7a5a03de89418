// Stand-in for the platform: reading and writing the component property a control's Bind names.
using System;
using System.Collections;
using System.Reflection;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    /// <summary>Bind paths "CompListID.Prop.Prop": the first segment names a CompList entry, the rest is walked by property.</summary>
    internal static class BindPath
    {
        public static PropertyInfo FindProperty(Type t, string name)
        {
            for (Type x = t; x != null; x = x.BaseType)
            {
                PropertyInfo p = x.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            foreach (Type i in t.GetInterfaces())
            {
                PropertyInfo p = i.GetProperty(name);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        /// <summary>Walks segments[from..] from obj; false when a property is missing or a step is null.</summary>
        public static bool TryWalk(object obj, string[] segments, int from, out object value)
        {
            value = obj;
            for (int i = from; i < segments.Length; i++)
            {
                if (value == null) return false;
                PropertyInfo p = FindProperty(value.GetType(), segments[i]);
                if (p == null || !p.CanRead) return false;
                value = p.GetValue(value, null);
            }
            return true;
        }

        public static bool TryRead(VisualApplet applet, string path, out object value)
        {
            value = null;
            string[] seg = path.Split('.');
            object comp = applet.CompList.GetByID(seg[0]);
            return comp != null && TryWalk(comp, seg, 1, out value);
        }

        /// <summary>Writes a posted value into the bound property, converted to its type; false when it does not convert (a path to no settable property writes nothing).</summary>
        public static bool Write(VisualApplet applet, string path, object value)
        {
            string[] seg = path.Split('.');
            if (seg.Length < 2) return true;
            object owner;
            object comp = applet.CompList.GetByID(seg[0]);
            if (comp == null || !TryWalk(comp, SubArray(seg, seg.Length - 1), 1, out owner) || owner == null) return true;
            PropertyInfo p = FindProperty(owner.GetType(), seg[seg.Length - 1]);
            if (p == null || !p.CanWrite || typeof(IComponent).IsAssignableFrom(p.PropertyType)) return true;
            object converted;
            if (!TryConvert(value, p.PropertyType, out converted)) return false;
            p.SetValue(owner, converted, null);
            return true;
        }

        /// <summary>The value converted to type; false when it does not convert.</summary>
        public static bool TryConvert(object value, Type type, out object converted)
        {
            converted = null;
            try
            {
                converted = Converter.ChangeType(value, type);
                return true;
            }
            catch (FormatException) { return false; }
            catch (OverflowException) { return false; }
            catch (InvalidCastException) { return false; }
            catch (ArgumentException) { return false; }
        }

        private static string[] SubArray(string[] a, int n) { var r = new string[n]; Array.Copy(a, r, n); return r; }

        /// <summary>The value of a column's Bind on a row item; a first segment naming the item's class (or prefix) is skipped.</summary>
        public static object CellValue(object item, string bind, string prefix)
        {
            if (item == null || string.IsNullOrEmpty(bind)) return null;
            string[] seg = bind.Split('.');
            int from = 0;
            if (seg.Length > 1 && (seg[0] == item.GetType().Name || seg[0] == prefix) && FindProperty(item.GetType(), seg[0]) == null) from = 1;
            object v;
            return TryWalk(item, seg, from, out v) ? v : null;
        }

        /// <summary>Replaces the grid's rows with one row per item (key: KeyColumn's value or the component key).</summary>
        public static void FillGrid(Grid grid, IEnumerable items)
        {
            FillGrid(grid.State, grid.KeyColumn, items, null);
        }

        public static void FillGrid(GridState gs, string keyColumn, IEnumerable items, string prefix)
        {
            gs.ClearData();
            gs.Refreshed();
            if (items == null) return;
            foreach (object item in items)
            {
                var comp = item as IComponent;
                object key = comp != null ? comp.KeyValue : null;
                if (!string.IsNullOrEmpty(keyColumn))
                {
                    GridState.Column kc = gs.Columns[keyColumn];
                    if (kc != null) key = CellValue(item, kc.Bind, prefix);
                }
                GridState.GridRow row = gs.NewDataRow(key);
                foreach (GridState.Column c in gs.Columns)
                    row.Cells[c.Name].Value = CellValue(item, c.Bind, prefix);
            }
        }
    }
}

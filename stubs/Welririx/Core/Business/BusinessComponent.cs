// Stand-in for the platform: the business-component base, persisted in the stand-in's Store.
// See stubs/README.md ("Core: components, store and searches").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core.Data;

namespace Welririx.Core
{
    /// <summary>A business component: one row of the store table named by its class.</summary>
    public interface IComponent
    {
        Result Load();
        Result LoadByKey();
        Result Add();
        Result Update();
        Result Delete();
        Result Clear();
        /// <summary>The value of the key property (int 0 when new).</summary>
        object KeyValue { get; set; }
        /// <summary>The value at a property path ("Prop" or "Prop.Prop"); null when the path is missing.</summary>
        object GetProperty(string path);
        /// <summary>Sets the value at a property path; a component property given a plain value takes it as its key.</summary>
        Result SetProperty(string path, object value);
    }
}

namespace Welririx.Core.Business
{
    [Flags]
    public enum ComponentBatchFlags
    {
        /// <summary>A sub-component so marked is saved with its parent and its new key stored in the parent's row.</summary>
        AutoCorrelate = 1
    }

    /// <summary>A component loaded from its parent's key.</summary>
    public interface IEnhancedComponent : IComponent
    {
        Result LoadForParent(object parentKey);
    }

    /// <summary>A collection component loaded by setting its parent-key property and calling Load().</summary>
    public interface IEnhancedComponentCollection : IComponent
    {
    }

    public static class Component
    {
        /// <summary>True for null, DBNull, blank text and the default of a value type (0, false, no date).</summary>
        public static bool IsEmptyValue(object value)
        {
            if (value == null || value is DBNull) return true;
            var s = value as string;
            if (s != null) return s.Trim().Length == 0;
            Type t = value.GetType();
            return t.IsValueType && value.Equals(Converter.DefaultOf(t));
        }
    }

    /// <summary>
    /// Base of every business component. Table = full class name. Each public read/write property of a
    /// simple type (string, numbers, bool, DateTime, enum) is a column of the same name; a property whose
    /// type is a single IComponent is stored as that component's key and loaded with it.
    /// </summary>
    public abstract class BusinessComponent : IComponent
    {
        /// <summary>Sub-components are loaded this many levels deep; deeper ones get only their key.</summary>
        public const int MaxLoadDepth = 4;
        [ThreadStatic] private static int depth;

        /// <summary>Name of the key property; Add assigns the next key when an int key is 0.</summary>
        protected abstract string KeyProperty { get; }
        internal string KeyColumn { get { return KeyProperty; } }
        internal string Table { get { return GetType().FullName; } }

        /// <summary>When false, loading the parent gives this sub-component only its key.</summary>
        public bool AutoLoad { get; set; } = true;
        /// <summary>When true, Add/Update also save the collections this component holds.</summary>
        public bool ProcessCollectionsRecursively { get; set; }
        public ComponentBatchFlags BatchFlags { get; set; }
        /// <summary>True after a load that found the row, or after Add; false after Clear/Delete or a missing row.</summary>
        public bool IsLoaded { get; protected set; }
        /// <summary>Components saved after this one by Add/Update (added when their key is empty, else updated).</summary>
        public IList<IComponent> Children { get; } = new List<IComponent>();

        public virtual object KeyValue
        {
            get { return KeyInfo().Property.GetValue(this, null); }
            set { var p = KeyInfo().Property; p.SetValue(this, Converter.ChangeType(value, p.PropertyType), null); }
        }

        private Column KeyInfo()
        {
            var c = ColumnMap.Find(GetType(), KeyProperty);
            if (c == null || c.IsComponent) throw new InvalidOperationException(GetType().FullName + " has no simple key property " + KeyProperty);
            return c;
        }

        /// <summary>Loads the row whose key is KeyValue; a missing row succeeds with IsNoDataFound.</summary>
        public virtual Result LoadByKey()
        {
            var row = Store.FindRow(Table, KeyColumn, KeyValue);
            if (row == null) { IsLoaded = false; return Result.NoDataFound; }
            return Fill(row);
        }

        /// <summary>Same as LoadByKey unless a subclass loads by another field.</summary>
        public virtual Result Load() { return LoadByKey(); }

        /// <summary>Loads the first row whose columns equal the given values (pairs of column name and value; a component value is compared by key).</summary>
        protected Result LoadWhere(params object[] fieldValuePairs)
        {
            var row = Store.GetRows(Table).FirstOrDefault(r => RowMatches(r, fieldValuePairs));
            if (row == null) { IsLoaded = false; return Result.NoDataFound; }
            return Fill(row);
        }

        internal static bool RowMatches(IDictionary<string, string> row, object[] fieldValuePairs)
        {
            for (int i = 0; i + 1 < fieldValuePairs.Length; i += 2)
            {
                string value;
                row.TryGetValue((string)fieldValuePairs[i], out value);
                if (!ValueComparer.AreEqual(value, fieldValuePairs[i + 1])) return false;
            }
            return true;
        }

        /// <summary>Sets every column from the row (missing columns get their default) and loads sub-components.</summary>
        internal Result Fill(IDictionary<string, string> row)
        {
            Result result = Result.Success;
            foreach (var c in ColumnMap.For(GetType()))
            {
                string text;
                row.TryGetValue(c.Name, out text);
                try
                {
                    if (c.IsComponent) result += FillComponent(c, text);
                    else c.Property.SetValue(this, Converter.ChangeType(text, c.Property.PropertyType), null);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
                {
                    result += new Result(this, Store.CodeBadValue, ResultSeverity.Error, "Stored value '" + text + "' of " + Table + "." + c.Name + " does not fit: " + e.Message);
                }
            }
            IsLoaded = result.IsSuccess;
            return result;
        }

        private Result FillComponent(Column c, string key)
        {
            var sub = c.Property.GetValue(this, null) as IComponent;
            if (sub == null)
            {
                if (c.Property.GetSetMethod() == null) return Result.Success;
                sub = ServerApplication.CreateInstance(c.Property.PropertyType) as IComponent;
                if (sub == null) return Result.Success;
                c.Property.SetValue(this, sub, null);
            }
            sub.Clear();
            if (Component.IsEmptyValue(key)) return Result.Success;
            sub.KeyValue = key;
            var bc = sub as BusinessComponent;
            if ((bc != null && !bc.AutoLoad) || depth >= MaxLoadDepth) return Result.Success;
            depth++;
            try
            {
                Result r = sub.LoadByKey();
                return r.IsSuccess ? Result.Success : r;
            }
            finally { depth--; }
        }

        /// <summary>The row of this component: each column as stored text, a sub-component as its key.</summary>
        internal Dictionary<string, string> ToRow()
        {
            var row = new Dictionary<string, string>();
            foreach (var c in ColumnMap.For(GetType()))
                row[c.Name] = Store.Format(c.Property.GetValue(this, null));
            return row;
        }

        public virtual Result Add()
        {
            Result result = SaveCorrelated();
            if (!result.IsSuccess) return result;
            lock (Store.SyncRoot)
            {
                object key = KeyValue;
                if (key != null && Converter.IsIntegral(key.GetType()) && Convert.ToInt64(key) == 0)
                    KeyValue = Store.NextKey(Table, KeyColumn);
                else if (Store.FindRow(Table, KeyColumn, key) != null)
                    return new Result(this, Store.CodeDuplicateKey, ResultSeverity.Error, Table + " already has a row with " + KeyColumn + "=" + Store.Format(key));
                Store.Insert(Table, ToRow());
            }
            IsLoaded = true;
            return result + SaveDependents();
        }

        public virtual Result Update()
        {
            Result result = SaveCorrelated();
            if (!result.IsSuccess) return result;
            if (!Store.UpdateRow(Table, KeyColumn, KeyValue, ToRow()))
                return new Result(this, Store.CodeRowNotFound, ResultSeverity.Error, Table + " has no row with " + KeyColumn + "=" + Store.Format(KeyValue));
            return result + SaveDependents();
        }

        public virtual Result Delete()
        {
            if (!Store.DeleteRow(Table, KeyColumn, KeyValue))
                return new Result(this, Store.CodeRowNotFound, ResultSeverity.Error, Table + " has no row with " + KeyColumn + "=" + Store.Format(KeyValue));
            IsLoaded = false;
            return Result.Success;
        }

        /// <summary>Resets every column to its default (sub-components and held collections cleared, not dropped).</summary>
        public virtual Result Clear()
        {
            if (depth >= MaxLoadDepth * 2) return Result.Success;
            depth++;
            try
            {
                foreach (var c in ColumnMap.For(GetType()))
                {
                    if (!c.IsComponent) c.Property.SetValue(this, Converter.DefaultOf(c.Property.PropertyType), null);
                    else { var sub = c.Property.GetValue(this, null) as IComponent; if (sub != null) sub.Clear(); }
                }
                foreach (var coll in HeldCollections()) coll.Clear();
            }
            finally { depth--; }
            Children.Clear();
            IsLoaded = false;
            return Result.Success;
        }

        /// <summary>Copies the columns of a component of the same shape: simple values by name, sub-components by CopyFrom.</summary>
        public virtual Result CopyFrom(IComponent source)
        {
            if (source == null) return new Result(this, Store.CodeBadValue, ResultSeverity.Error, "Nothing to copy into " + Table);
            if (depth >= MaxLoadDepth * 2) return Result.Success;
            Result result = Result.Success;
            depth++;
            try
            {
                foreach (var c in ColumnMap.For(GetType()))
                {
                    var from = PropertyPath.FindProperty(source.GetType(), c.Name);
                    if (from == null || from.GetGetMethod() == null) continue;
                    object value = from.GetValue(source, null);
                    if (!c.IsComponent) result += PropertyPath.Set(this, c.Name, value);
                    else
                    {
                        var sub = c.Property.GetValue(this, null) as BusinessComponent;
                        var subSource = value as IComponent;
                        if (sub != null && subSource != null) result += sub.CopyFrom(subSource);
                    }
                }
            }
            finally { depth--; }
            return result;
        }

        public virtual object GetProperty(string path)
        {
            object value;
            return PropertyPath.TryGet(this, path, out value) ? value : null;
        }

        public virtual Result SetProperty(string path, object value) { return PropertyPath.Set(this, path, value); }

        /// <summary>Adds when the key is empty or has no row, else updates.</summary>
        internal static Result Save(IComponent comp)
        {
            var bc = comp as BusinessComponent;
            bool exists = bc != null ? !Component.IsEmptyValue(bc.KeyValue) && Store.FindRow(bc.Table, bc.KeyColumn, bc.KeyValue) != null
                                     : !Component.IsEmptyValue(comp.KeyValue);
            return exists ? comp.Update() : comp.Add();
        }

        private Result SaveCorrelated()
        {
            Result result = Result.Success;
            foreach (var c in ColumnMap.For(GetType()).Where(x => x.IsComponent))
            {
                var sub = c.Property.GetValue(this, null) as BusinessComponent;
                if (sub != null && (sub.BatchFlags & ComponentBatchFlags.AutoCorrelate) != 0) result += Save(sub);
            }
            return result;
        }

        private Result SaveDependents()
        {
            Result result = Result.Success;
            foreach (var child in Children) result += Save(child);
            if (ProcessCollectionsRecursively)
                foreach (var coll in HeldCollections()) result += coll.Update();
            return result;
        }

        /// <summary>The collection components held in this component's public properties typed as component collections.</summary>
        private IEnumerable<IComponent> HeldCollections()
        {
            foreach (var p in GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || p.GetGetMethod() == null || p.DeclaringType == typeof(BusinessComponent)) continue;
                if (!typeof(IEnumerable).IsAssignableFrom(p.PropertyType) || !typeof(IComponent).IsAssignableFrom(p.PropertyType)) continue;
                var coll = p.GetValue(this, null) as IComponent;
                if (coll != null) yield return coll;
            }
        }
    }

    /// <summary>
    /// Base of a collection component. Load() fills the items with the rows of TItem's table whose
    /// columns equal this collection's own set (non-default) properties of the same name.
    /// </summary>
    public abstract class BusinessCollection<TItem> : IComponent, IEnumerable<TItem> where TItem : class, IComponent
    {
        protected readonly List<TItem> Items = new List<TItem>();
        public int Count { get { return Items.Count; } }
        public object KeyValue { get { return null; } set { } }

        public virtual Result Load()
        {
            Items.Clear();
            var probe = NewItem() as BusinessComponent;
            if (probe == null)
                return new Result(this, Store.CodeNotComponent, ResultSeverity.Error, "No business component implements " + typeof(TItem).FullName);
            var itemColumns = new HashSet<string>(ColumnMap.For(probe.GetType()).Select(c => c.Name));
            object[] filter = Pairs(OwnFilter(), itemColumns);
            Result result = Result.Success;
            foreach (var row in Store.GetRows(probe.Table).Where(r => BusinessComponent.RowMatches(r, filter)))
            {
                TItem item = NewItem();
                string key;
                row.TryGetValue(probe.KeyColumn, out key);
                item.KeyValue = key;
                Result r = item.LoadByKey();
                if (!r.IsSuccess) result += r;
                Items.Add(item);
            }
            if (result.IsSuccess && Items.Count == 0) return Result.NoDataFound;
            return result;
        }

        public virtual Result LoadByKey() { return Load(); }

        /// <summary>Saves every item: added when new, else updated.</summary>
        public virtual Result Add() { return SaveItems(); }
        public virtual Result Update() { return SaveItems(); }

        /// <summary>Deletes every item's row and empties the collection.</summary>
        public virtual Result Delete()
        {
            Result result = Result.Success;
            foreach (var item in Items) result += item.Delete();
            Items.Clear();
            return result;
        }

        public virtual Result Clear() { Items.Clear(); return Result.Success; }

        /// <summary>Creates a new item carrying this collection's filter values, adds it to this collection, and returns it.</summary>
        public virtual TItem NewChild()
        {
            TItem item = NewItem();
            if (item == null) return null;
            object[] filter = OwnFilter();
            for (int i = 0; i + 1 < filter.Length; i += 2)
                if (PropertyPath.FindProperty(item.GetType(), (string)filter[i]) != null) item.SetProperty((string)filter[i], filter[i + 1]);
            Items.Add(item);
            return item;
        }

        public virtual object GetProperty(string path)
        {
            object value;
            return PropertyPath.TryGet(this, path, out value) ? value : null;
        }

        public virtual Result SetProperty(string path, object value) { return PropertyPath.Set(this, path, value); }

        public IEnumerator<TItem> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }

        protected virtual TItem NewItem() { return ServerApplication.NewComponent<TItem>(); }

        private Result SaveItems()
        {
            Result result = Result.Success;
            foreach (var item in Items) result += BusinessComponent.Save(item);
            return result;
        }

        /// <summary>Pairs (name, value) of this collection's own properties that are set: simple ones not default, components by a non-empty key.</summary>
        private object[] OwnFilter()
        {
            var pairs = new List<object>();
            foreach (var c in ColumnMap.For(GetType()))
            {
                object value = c.Property.GetValue(this, null);
                if (c.IsComponent) value = value == null ? null : ((IComponent)value).KeyValue;
                if (Component.IsEmptyValue(value)) continue;
                pairs.Add(c.Name);
                pairs.Add(value);
            }
            return pairs.ToArray();
        }

        private static object[] Pairs(object[] pairs, HashSet<string> columns)
        {
            var kept = new List<object>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                if (columns.Contains((string)pairs[i])) { kept.Add(pairs[i]); kept.Add(pairs[i + 1]); }
            return kept.ToArray();
        }
    }
}

// Stand-in for the platform: search conditions ("where" operatives) and their loose comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Welririx.Core.Business;

namespace Welririx.Core.Data
{
    public enum ComparisonOperator
    {
        Equal,
        NotEqual,
        /// <summary>SQL-like pattern: % (or *) any text, _ one character; no case.</summary>
        Like,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual,
        /// <summary>Value &lt;= x &lt;= Value2; an empty bound is open.</summary>
        Between
    }

    /// <summary>A condition on a loaded component.</summary>
    public abstract class DBOperative
    {
        public abstract bool Matches(object component);
    }

    /// <summary>All conditions must hold.</summary>
    public class DBOperativeCollection : IEnumerable<DBOperative>
    {
        private readonly List<DBOperative> items = new List<DBOperative>();

        public DBOperativeCollection() { }

        public void Add(DBOperative operative) { items.Add(operative); }
        public void AddRange(IEnumerable<DBOperative> operatives) { items.AddRange(operatives); }
        public bool Matches(object component) { return items.All(o => o.Matches(component)); }

        public IEnumerator<DBOperative> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>
    /// Compares the value at "Comp.Prop.Prop" with a value. The first segment names the component class
    /// (it is skipped unless the component has a property of that name); the rest is walked on the
    /// loaded component. A component value compares by its key.
    /// </summary>
    public class IDOperativeByCommonID : DBOperative
    {
        public IDOperativeByCommonID(string module, string fieldPath, ComparisonOperator op, object value)
            : this(module, fieldPath, op, value, null) { }

        public IDOperativeByCommonID(string module, string fieldPath, object value)
            : this(module, fieldPath, ComparisonOperator.Equal, value, null) { }

        public IDOperativeByCommonID(string module, string fieldPath, ComparisonOperator op, object value, object value2)
        {
            Module = module; FieldPath = fieldPath; Operator = op; Value = value; Value2 = value2;
        }

        public string Module { get; private set; }
        public string FieldPath { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }
        /// <summary>The upper bound of Between.</summary>
        public object Value2 { get; private set; }

        public override bool Matches(object component)
        {
            if (component == null) return false;
            string path = FieldPath;
            int dot = path.IndexOf('.');
            if (dot > 0 && PropertyPath.FindProperty(component.GetType(), path.Substring(0, dot)) == null)
                path = path.Substring(dot + 1);
            object actual;
            if (!PropertyPath.TryGet(component, path, out actual)) return false;
            return ValueComparer.Test(actual, Operator, Value, Value2);
        }

        public override string ToString() { return FieldPath + " " + Operator + " " + Value; }
    }

    /// <summary>Loose comparison: a typed side converts the other (5 equals "5", dates by value); text compares without case.</summary>
    internal static class ValueComparer
    {
        public static bool AreEqual(object a, object b) { return Compare(a, b) == 0; }

        public static bool Test(object actual, ComparisonOperator op, object value, object value2)
        {
            switch (op)
            {
                case ComparisonOperator.Equal: return Compare(actual, value) == 0;
                case ComparisonOperator.NotEqual: return Compare(actual, value) != 0;
                case ComparisonOperator.Like: return IsLike(actual, value);
                case ComparisonOperator.GreaterThan: return Compare(actual, value) > 0;
                case ComparisonOperator.LessThan: return Compare(actual, value) < 0;
                case ComparisonOperator.GreaterThanOrEqual: return Compare(actual, value) >= 0;
                case ComparisonOperator.LessThanOrEqual: return Compare(actual, value) <= 0;
                case ComparisonOperator.Between:
                    // A row with no date is in no date range.
                    if (actual is DateTime && Component.IsEmptyValue(actual)) return false;
                    return (Component.IsEmptyValue(value) || Compare(actual, value) >= 0)
                        && (Component.IsEmptyValue(value2) || Compare(actual, value2) <= 0);
                default: return false;
            }
        }

        public static int Compare(object a, object b)
        {
            a = Unwrap(a); b = Unwrap(b);
            Type typed = Typed(a) ?? Typed(b);
            if (a != null && b != null && Converter.IsNumeric(a.GetType()) && Converter.IsNumeric(b.GetType())) typed = typeof(decimal);
            if (typed != null)
            {
                try
                {
                    object x = Converter.ChangeType(a, typed), y = Converter.ChangeType(b, typed);
                    if (typed.IsEnum) { x = Convert.ToInt64(x); y = Convert.ToInt64(y); }
                    else if (Converter.IsNumeric(typed)) { x = Convert.ToDecimal(x, CultureInfo.InvariantCulture); y = Convert.ToDecimal(y, CultureInfo.InvariantCulture); }
                    return ((IComparable)x).CompareTo(y);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) { }
            }
            return string.Compare(Converter.CastToString(a).Trim(), Converter.CastToString(b).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsLike(object actual, object pattern)
        {
            string text = Converter.CastToString(Unwrap(actual));
            string p = Converter.CastToString(Unwrap(pattern));
            string regex = "^" + Regex.Escape(p).Replace("%", ".*").Replace("\\*", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>The type that drives the comparison: a non-text simple value's own type.</summary>
        private static Type Typed(object v)
        {
            if (v == null || v is string) return null;
            Type t = v.GetType();
            return ColumnMap.IsSimple(t) ? t : null;
        }

        private static object Unwrap(object v)
        {
            if (v is DBNull) return null;
            var comp = v as IComponent;
            return comp != null ? comp.KeyValue : v;
        }
    }
}

// Stand-in for the platform: which properties of a component are store columns, and property paths.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welririx.Core.Business
{
    /// <summary>One store column: a simple read/write property, or a sub-component stored by its key.</summary>
    internal sealed class Column
    {
        public PropertyInfo Property;
        public bool IsComponent;
        public string Name { get { return Property.Name; } }
    }

    internal static class ColumnMap
    {
        private static readonly ConcurrentDictionary<Type, IList<Column>> cache = new ConcurrentDictionary<Type, IList<Column>>();

        /// <summary>The columns of a component class, or of a collection's own filter properties.</summary>
        public static IList<Column> For(Type type)
        {
            return cache.GetOrAdd(type, Build);
        }

        public static Column Find(Type type, string name)
        {
            return For(type).FirstOrDefault(c => c.Name == name);
        }

        public static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t == typeof(string) || t == typeof(bool) || t == typeof(DateTime) || t.IsEnum || Converter.IsNumeric(t);
        }

        /// <summary>A property typed as a single component (collections are not columns).</summary>
        public static bool IsComponentType(Type t)
        {
            return typeof(IComponent).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        private static IList<Column> Build(Type type)
        {
            var cols = new List<Column>();
            foreach (var group in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).GroupBy(p => p.Name))
            {
                // With "new" hiding, the most derived declaration wins.
                PropertyInfo p = group.OrderByDescending(x => PropertyPath.DepthOf(x.DeclaringType)).First();
                if (p.GetIndexParameters().Length > 0 || p.GetGetMethod() == null || IsBaseMember(p)) continue;
                if (IsSimple(p.PropertyType) && p.GetSetMethod() != null)
                    cols.Add(new Column { Property = p });
                else if (IsComponentType(p.PropertyType))
                    cols.Add(new Column { Property = p, IsComponent = true });
            }
            return cols;
        }

        /// <summary>Names of the base's own properties, never columns even when a subclass declares them again.</summary>
        private static readonly HashSet<string> baseNames = new HashSet<string>(
            typeof(BusinessComponent).GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name));

        private static bool IsBaseMember(PropertyInfo p)
        {
            Type d = p.DeclaringType;
            if (d.IsGenericType && d.GetGenericTypeDefinition() == typeof(BusinessCollection<>)) return true;
            return baseNames.Contains(p.Name);
        }
    }

    /// <summary>Walks "Prop.Prop" paths on objects by reflection.</summary>
    internal static class PropertyPath
    {
        public static PropertyInfo FindProperty(Type type, string name)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                .OrderByDescending(p => DepthOf(p.DeclaringType)).FirstOrDefault();
        }

        /// <summary>Reads the value at the path; false when a segment is missing or a value on the way is null.</summary>
        public static bool TryGet(object target, string path, out object value)
        {
            value = target;
            foreach (string segment in path.Split('.'))
            {
                if (value == null) return false;
                PropertyInfo p = FindProperty(value.GetType(), segment);
                if (p == null || p.GetGetMethod() == null) { value = null; return false; }
                value = p.GetValue(value, null);
            }
            return true;
        }

        /// <summary>Writes the value at the path; a component property given a plain value takes it as its key.</summary>
        public static Result Set(object target, string path, object value)
        {
            int dot = path.LastIndexOf('.');
            object owner = target;
            if (dot >= 0 && !TryGet(target, path.Substring(0, dot), out owner) || owner == null)
                return new Result(target, Data.Store.CodeNoSuchProperty, ResultSeverity.Error, "No property path " + path + " on " + target.GetType().FullName);
            string name = path.Substring(dot + 1);
            PropertyInfo p = FindProperty(owner.GetType(), name);
            if (p == null)
                return new Result(target, Data.Store.CodeNoSuchProperty, ResultSeverity.Error, "No property " + name + " on " + owner.GetType().FullName);
            try
            {
                if (typeof(IComponent).IsAssignableFrom(p.PropertyType) && !(value is IComponent))
                {
                    var sub = p.GetValue(owner, null) as IComponent;
                    if (sub == null)
                        return new Result(target, Data.Store.CodeNoSuchProperty, ResultSeverity.Error, "Component " + name + " is null on " + owner.GetType().FullName);
                    sub.KeyValue = value;
                }
                else if (p.GetSetMethod() != null)
                    p.SetValue(owner, p.PropertyType.IsInstanceOfType(value) ? value : Converter.ChangeType(value, p.PropertyType), null);
                else
                    return new Result(target, Data.Store.CodeNoSuchProperty, ResultSeverity.Error, "Property " + name + " of " + owner.GetType().FullName + " is read-only");
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return new Result(target, Data.Store.CodeBadValue, ResultSeverity.Error, "Value '" + value + "' does not fit " + name + ": " + e.Message);
            }
            return Result.Success;
        }

        internal static int DepthOf(Type t)
        {
            int n = 0;
            for (; t != null; t = t.BaseType) n++;
            return n;
        }
    }
}

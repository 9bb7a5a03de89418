// Stand-in for the platform: loose conversions between control values, stored text and typed values.
using System;
using System.Globalization;
using Welririx.Core.Business;

namespace Welririx.Core
{
    /// <summary>Casts that accept boxed values or their text; null and "" give the type's NullDefault.</summary>
    public static class Converter
    {
        public static int CastToInt(object value)
        {
            return (int)ChangeType(value, typeof(int), true);
        }

        public static double CastToDouble(object value)
        {
            return (double)ChangeType(value, typeof(double), true);
        }

        public static string CastToString(object value)
        {
            value = Unwrap(value);
            if (value == null) return NullDefault.StringDefault;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>True for "true", "1", "yes", "on" and "checked" (any case); false otherwise.</summary>
        public static bool StringToBoolean(string value)
        {
            if (value == null) return NullDefault.BoolDefault;
            switch (value.Trim().ToLowerInvariant())
            {
                case "true": case "1": case "yes": case "on": case "checked": return true;
                default: return false;
            }
        }

        /// <summary>
        /// Converts to the type: null, DBNull and "" give its default; a component gives its key; text is
        /// parsed (invariant culture first). Throws FormatException when the text does not fit the type.
        /// </summary>
        public static object ChangeType(object value, Type type)
        {
            return ChangeType(value, type, false);
        }

        /// <summary>With lenient set, text that does not fit the type gives its default instead of throwing.</summary>
        public static object ChangeType(object value, Type type, bool lenient)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            value = Unwrap(value);
            if (value == null || (value is string && ((string)value).Trim().Length == 0 && target != typeof(string)))
                return DefaultOf(type);
            if (target.IsInstanceOfType(value)) return value;
            try
            {
                if (target == typeof(string)) return CastToString(value);
                if (target.IsEnum)
                {
                    if (value is string) return Enum.Parse(target, ((string)value).Trim(), true);
                    return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
                }
                if (target == typeof(bool))
                {
                    if (value is string) return StringToBoolean((string)value);
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
                }
                if (target == typeof(DateTime))
                {
                    string s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
                    DateTime d;
                    if (DateTime.TryParseExact(s, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                    if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
                    return DateTime.Parse(s, CultureInfo.InvariantCulture);
                }
                if (value is string)
                {
                    string s = ((string)value).Trim();
                    if (IsIntegral(target))
                    {
                        long l;
                        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return Convert.ChangeType(l, target, CultureInfo.InvariantCulture);
                    }
                    if (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("false", StringComparison.OrdinalIgnoreCase)) value = StringToBoolean(s) ? 1 : 0;
                    else value = double.Parse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                }
                if (IsIntegral(target) && (value is double || value is float || value is decimal))
                    value = Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (lenient && (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException))
            {
                return DefaultOf(type);
            }
        }

        /// <summary>The NullDefault of a type: "" for strings, DateTimeDefault for dates, 0/false for the rest.</summary>
        public static object DefaultOf(Type type)
        {
            if (type == typeof(string)) return NullDefault.StringDefault;
            if (type == typeof(DateTime)) return NullDefault.DateTimeDefault;
            if (type.IsValueType && Nullable.GetUnderlyingType(type) == null) return Activator.CreateInstance(type);
            return null;
        }

        internal static bool IsIntegral(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
                || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte);
        }

        internal static bool IsNumeric(Type t)
        {
            return IsIntegral(t) || t == typeof(double) || t == typeof(float) || t == typeof(decimal);
        }

        /// <summary>DBNull becomes null and a component its key.</summary>
        private static object Unwrap(object value)
        {
            if (value is DBNull) return null;
            var comp = value as IComponent;
            if (comp != null) return comp.KeyValue;
            return value;
        }
    }
}

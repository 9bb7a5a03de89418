// Stand-in for the platform: the values that mean "no value" for each simple type.
using System;

namespace Welririx.Core.Business
{
    /// <summary>The "no value" of each simple type: "" for text, 0 for numbers and keys, false, and no date.</summary>
    public static class NullDefault
    {
        public static string StringDefault { get { return ""; } }
        public static int IntDefault { get { return 0; } }
        public static double DoubleDefault { get { return 0; } }
        public static bool BoolDefault { get { return false; } }
        public static DateTime DateTimeDefault { get { return DateTime.MinValue; } }
    }
}

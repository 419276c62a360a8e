using System;
using System.Collections.Generic;
using System.Reflection;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The id text of an enum value: the first name declared for it. The id enums have several
    /// names for one value (the declared name and the names callers use for it), and
    /// Enum.ToString picks any of them.
    /// </summary>
    internal static class EnumNames<T> where T : struct
    {
        private static readonly Dictionary<long, string> s_Names = Load();

        private static Dictionary<long, string> Load()
        {
            Dictionary<long, string> names = new Dictionary<long, string>();
            foreach (FieldInfo oField in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                long lValue = Convert.ToInt64(oField.GetValue(null));
                if (!names.ContainsKey(lValue))
                {
                    names.Add(lValue, oField.Name);
                }
            }
            return names;
        }

        public static string Of(T eValue)
        {
            string sName;
            return s_Names.TryGetValue(Convert.ToInt64(eValue), out sName) ? sName : Convert.ToInt64(eValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

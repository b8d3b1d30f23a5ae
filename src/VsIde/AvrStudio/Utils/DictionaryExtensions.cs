using System.Collections.Generic;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    /// <summary>
    /// Extension methods for the Dictionary class.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets the value for the specified key if it exists otherwise returns the
        /// specified default value.
        /// </summary>
        public static TValue GetValueOrDefault<TValue, TKey>(this Dictionary<TKey, TValue> dict, TKey key, TValue def)
        {
            // Two lookups are made. A null key makes ContainsKey throw.
            if (!dict.ContainsKey(key))
            {
                return def;
            }

            return dict[key];
        }
    }
}

using System.Collections.Generic;

namespace TelraTia.Extensions
{
    /// <summary>
    /// Look-ups that give null for a missing key.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value under the key as a string, or null when the key is absent.
        /// </summary>
        public static string GetOrNull(this Dictionary<string, object> dictionary, string key)
        {
            object value;
            return dictionary != null && dictionary.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }
    }
}

using System;

namespace UpdateManager.Helper
{
    /// <summary>
    /// Class EnumHelper.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Gets the enum from string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <returns>T.</returns>
        public static T GetEnumFromString<T>(string key)
        {
            // A non-enum T returns default(T). Enum.Parse is case-sensitive here and throws on a
            // null or unknown key.
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), key);
            return default(T);
        }
    }
}

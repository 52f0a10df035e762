using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UpdateManager.ExtensionMethods
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts a value read from the database to T; null and DBNull give default(T).
        /// </summary>
        public static T As<T>(this object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            if (value is T typed)
                return typed;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The SHA-256 hash of the text's UTF-8 bytes as lower-case hex.
        /// </summary>
        public static string ToSha256Hash(this string text)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }
    }
}

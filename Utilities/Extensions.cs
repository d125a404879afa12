using System;

namespace Utilities
{
    public static class Extensions
    {
        /// <summary>
        /// The first letter in upper case, the rest as it is.
        /// </summary>
        public static string FirstToUpper(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
        }

        public static float RoundToDecimals(this float value, int decimals)
        {
            return (float)Math.Round(value, decimals);
        }
    }
}

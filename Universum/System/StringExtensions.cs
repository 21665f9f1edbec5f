/*
 * String helpers: null-safe emptiness, pattern checks for user names and e-mail addresses, and
 * slugs built from the trimming helpers.
 */
using System.Text.RegularExpressions;

namespace System
{
    public static class StringExtensions
    {
        /// <summary>
        /// One or more letters, digits, underscores or dots, so a valid user name never holds a
        /// dash.
        /// </summary>
        private static readonly Regex username_pattern = new Regex("^[a-zA-Z0-9_.]+$", RegexOptions.Compiled);
        private static readonly Regex email_pattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);
        private static readonly Regex not_slug_characters = new Regex("[^a-zA-Z_0-9]+", RegexOptions.Compiled);

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsValidUsername(this string value)
        {
            return value != null && username_pattern.IsMatch(value);
        }

        public static bool IsValidEmail(this string value)
        {
            return value != null && email_pattern.IsMatch(value);
        }

        public static string TrimFront(this string value, char character)
        {
            return value.TrimStart(character);
        }

        public static string TrimBack(this string value, char character)
        {
            return value.TrimEnd(character);
        }

        /// <summary>
        /// Letters, digits and underscores are kept; every other run of characters becomes one dash.
        /// </summary>
        public static string AsSlug(this string value)
        {
            if (value.IsNullOrEmpty()) return value;
            // Example: "Hello, World!" becomes "Hello-World-", then trimmed to "Hello-World". Null
            // or empty input is returned unchanged.
            return not_slug_characters.Replace(value, "-").TrimFront('-').TrimBack('-');
        }
    }
}

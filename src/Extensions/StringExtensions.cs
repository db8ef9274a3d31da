/*
 * Puts a space before every uppercase letter and trims the leading space, so "NoChanges" becomes
 * "No Changes" and "APIKey" becomes "A P I Key".
 */
using System;
using System.Linq;


namespace BaseRazorClassLibrary.Extensions
{
    public static class StringExtensions
    {
        public static string SplitPascalCaseString(this string source)
        {
            return string.Concat(source.Select(x => char.IsUpper(x) ? " " + x : x.ToString())).TrimStart(' ');
        }
    }
}

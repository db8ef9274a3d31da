/*
 * Reads a query string value from the current URI and converts it to int, string, decimal or bool.
 * Any other type, a missing key or a failed parse returns false with value set to default.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;

namespace BaseRazorClassLibrary.Extensions
{
    public static class NavigationManagerExtensions
    {
        public static bool TryGetQueryString<T>(this NavigationManager navManager, string key, out T value)
        {
            // Get the URI from NavigationManager
            var uri = navManager.ToAbsoluteUri(navManager.Uri);

            if (QueryHelpers.ParseQuery(uri.Query).TryGetValue(key, out var fromQuery))
            {
                // A repeated key yields its values joined by commas, so "?page=1&page=2" gives
                // "1,2" and int parsing fails.
                if (typeof(T) == typeof(int) && int.TryParse(fromQuery, out int intValue))
                {
                    value = (T)(object)intValue;
                    return true;
                }

                if (typeof(T) == typeof(string))
                {
                    value = (T)(object)fromQuery.ToString();
                    return true;
                }

                // Parsing uses the current culture's number format, so whether "1.5" succeeds
                // depends on that culture.
                if (typeof(T) == typeof(decimal) && decimal.TryParse(fromQuery, out decimal decValue))
                {
                    value = (T)(object)decValue;
                    return true;
                }
                if (typeof(T) == typeof(bool) && bool.TryParse(fromQuery, out bool boolValue))
                {
                    value = (T)(object)boolValue;
                    return true;
                }
            }

            value = default!;
            return false;
        }
    }
}

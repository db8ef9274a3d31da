/*
 * Lists the three cultures the app can switch to, a display name for each culture code, and a
 * symbol for each of four currency codes. The order of SupportedCultures matters because its first
 * entry, en-US, is the startup fallback.
 */
using System.Globalization;

namespace BaseRazorClassLibrary.Constants
{
    public static class CultureConstants
    {
        public static readonly IEnumerable<CultureInfo> SupportedCultures = new[]
        {
            new CultureInfo("en-US"),
            new CultureInfo("pt-PT"),
            new CultureInfo("es-ES")
        };

        /// <summary>
        /// Keys match the Name of each SupportedCultures entry, so any name from that list can be
        /// looked up here.
        /// </summary>
        public static readonly IDictionary<string, string> CultureLanguageMapping = new Dictionary<string, string>
        {
            { "en-US", "English" },
            { "pt-PT", "Português" },
            { "es-ES", "Español" }
        };

        /// <summary>
        /// Indexing with a code other than these four throws KeyNotFoundException.
        /// </summary>
        public static readonly IDictionary<string, string> CurrencyMapping = new Dictionary<string, string>
        {
            { "EUR", "€" },
            { "USD", "$" },
            { "GBP", "£" },
            { "BRL", "R$" }
        };
    }
}

/*
 * Formats a decimal as currency in the current culture, using the symbol that
 * CultureConstants.CurrencyMapping gives for the currency code. A null or unmapped code keeps the
 * culture's own symbol.
 */
using BaseRazorClassLibrary.Constants;
using System.Globalization;

namespace BaseRazorClassLibrary.Helpers
{
    public static class CultureHelper
    {
        public static string GetDecimalValueAccordingToUserLocaleAndCurrency(decimal value, string currencyCode)
        {
            // Cloning gives a writable copy, so the current culture's own format is left
            // unchanged.
            NumberFormatInfo numberformatinfo = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();

            if (currencyCode != null)
            {
                CultureConstants.CurrencyMapping.TryGetValue(currencyCode, out string symbol);

                if (symbol != null)
                {
                    numberformatinfo.CurrencySymbol = symbol;
                }
            }

            return string.Format(numberformatinfo, "{0:C}", value);
        }
    }
}

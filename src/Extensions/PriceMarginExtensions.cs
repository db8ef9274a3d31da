/*
 * Checks a price margin's value against a cap chosen by its rule: 99 for Margin, 100 for
 * ErpMinusDiscount and SplitMargin, and none for any other rule. Returns the filled error template
 * when the value exceeds the cap, and null otherwise.
 */
namespace BaseRazorClassLibrary.Extensions
{
    using BaseRazorClassLibrary.Enumerations;
    using BaseRazorClassLibrary.Models;

    public static class PriceMarginExtensions
    {
        public static string GetMarginValueError(this PriceMargin priceMargin, string errorMessageTemplate)
        {
            const int maxPercentage = 100;
            const int marginMaxPercentage = 99;

            decimal? maxallowedValue = null;

            if (priceMargin.MarginRule.Equals(MarginRule.ErpMinusDiscount))
            {
                maxallowedValue = maxPercentage;
            }
            else if (priceMargin.MarginRule.Equals(MarginRule.Margin))
            {
                maxallowedValue = marginMaxPercentage;
            }
            else if (priceMargin.MarginRule.Equals(MarginRule.SplitMargin))
            {
                maxallowedValue = maxPercentage;
            }

            if(maxallowedValue != null)
            {
                if (priceMargin.Value > maxallowedValue)
                {
                    // For example, Margin with value 99.5 exceeds 99, so "{marginRule}" becomes
                    // the rule's Name and "{marginValue}" becomes "99". A value of exactly 99
                    // passes.
                    return errorMessageTemplate.Replace("{marginRule}", priceMargin.MarginRule.Name).Replace("{marginValue}", maxallowedValue.ToString()!);
                }
            }

            return null!;

        }

    }
}

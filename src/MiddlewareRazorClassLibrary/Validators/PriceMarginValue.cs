/*
 * Validates a price margin value against an upper limit chosen by the PriceMargin object that owns
 * it. A null value passes. A value that cannot be converted to decimal fails, and so does a
 * property on any type other than PriceMargin. The Margin rule allows at most 99, while
 * ErpMinusDiscount and SplitMargin allow at most 100. Any other rule has no upper limit here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;

namespace BaseRazorClassLibrary.Validators
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class PriceMarginValueAttribute : ValidationAttribute
    {
        /// <summary>
        /// Error text comes from the InvalidMarginValue resource, which is read through
        /// ErrorMessageString below.
        /// </summary>
        public PriceMarginValueAttribute()
        {
            ErrorMessageResourceType = typeof(Resources);
            ErrorMessageResourceName = nameof(Resources.InvalidMarginValue);
        }

        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            // Null is accepted, so an absent value is left to other validators.
            if (value is null)
            {
                return ValidationResult.Success;
            }

            // The object whose property is being validated. Its MarginRule selects the limit.
            var instance = validationContext.ObjectInstance;

            decimal decimalValue;
            try
            {
                decimalValue = Convert.ToDecimal(value);
            }
            catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
            {
                return new ValidationResult("Value is not a number");
            }

            if (instance is not PriceMargin)
            {
                return new ValidationResult("Instance is not a PriceMargin");
            }

            var priceMargin = (PriceMargin)instance;
            // For example, a value of 99.5 under the Margin rule fails, while 99 passes.
            if (priceMargin.MarginRule.Equals(MarginRule.Margin) && decimalValue > 99)
            {
                // The {marginValue} and {marginRule} placeholders in the resource text are
                // replaced with the limit and the rule's name.
                return new ValidationResult(ErrorMessageString.Replace("{marginValue}",
                    "99").Replace("{marginRule}",
                    priceMargin.MarginRule.Name));
            }

            // This rule allows up to 100, so 100 passes and 100.01 fails.
            if (priceMargin.MarginRule.Equals(MarginRule.ErpMinusDiscount) && decimalValue > 100)
            {
                return new ValidationResult(ErrorMessageString.Replace("{marginValue}",
                    "100").Replace("{marginRule}",
                    priceMargin.MarginRule.Name));
            }

            // Same limit of 100 as the rule above.
            if (priceMargin.MarginRule.Equals(MarginRule.SplitMargin) && decimalValue > 100)
            {
                return new ValidationResult(ErrorMessageString.Replace("{marginValue}",
                    "100").Replace("{marginRule}",
                    priceMargin.MarginRule.Name));
            }

            // Other rules, and any value within its rule's limit, are accepted, including negative
            // values.
            return ValidationResult.Success;
        }
    }
}

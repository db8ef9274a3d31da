/*
 * Describes a price margin as a rule and a value, validated by data annotations whose messages
 * come from Resources. Value is nullable, so an unset value fails Required instead of passing as
 * zero. It is also checked by the PriceMarginValue attribute.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.Validators;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.Models
{
    public class PriceMargin
    {
        [Required(ErrorMessageResourceName = nameof(Resources.MarginRuleRequired), ErrorMessageResourceType = typeof(Resources))]
        public MarginRule MarginRule { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.MarginValueRequired), ErrorMessageResourceType = typeof(Resources))]
        [PriceMarginValue]
        public decimal? Value { get; set; }

        /// <summary>
        /// Only the rule is set here; Value stays null until it is entered.
        /// </summary>
        public PriceMargin(MarginRule marginRule)
        {
            MarginRule = marginRule;
        }
    }
}

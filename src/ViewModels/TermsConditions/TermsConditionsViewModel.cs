/*
 * Holds a terms-and-conditions entry of a given type, with an optional reseller. StartDate is
 * required, while EndDate may be null.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.TermsConditions
{
    public class TermsConditionsViewModel
    {
        public Guid Id { get; set; }
        public Guid? ResellerId { get; set; }
        public TermConditionType Type { get; set; }
        public string Value { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}

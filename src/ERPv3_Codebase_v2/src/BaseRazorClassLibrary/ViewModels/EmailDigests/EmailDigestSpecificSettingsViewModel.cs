/*
 * Digest-specific settings that hold the day range used for subscription end dates; that value is
 * required by validation.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.EmailDigests
{
    public class EmailDigestSpecificSettingsViewModel
    {
        [Required(ErrorMessageResourceName = nameof(Resources.DayRangeRequired), ErrorMessageResourceType = typeof(Resources))]
        public DayRange SubscriptionEndDateRange { get; set; }
    }
}

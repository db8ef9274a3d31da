/*
 * Holds the editable base fields of a subscription, with validation rules whose messages come from
 * shared resources. CreateNew builds it from a full SubscriptionViewModel, and the derived
 * conflict-check model reuses the same fields.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionBaseInfoViewModel
    {
        [Required(ErrorMessageResourceName = nameof(Resources.NameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.NameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string Name { get; set; }

        /// <summary>
        /// Quantity is nullable so that an empty input fails Required instead of silently becoming
        /// zero.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.QuantityRequired), ErrorMessageResourceType = typeof(Resources))]
        public int? Quantity { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.BillingFrequencyRequired), ErrorMessageResourceType = typeof(Resources))]
        public BillingFrequency NextBillingFrequency { get; set; }
        public bool AutoRenewEnabled { get; set; }

        [ValidateComplexType]
        public AutoRenewSettings? AutoRenewSettings { get; set; }

        /// <summary>
        /// Throws NullReferenceException if subscription is null. Name, quantity and the auto-renew
        /// flag are copied as they are.
        /// </summary>
        public static SubscriptionBaseInfoViewModel CreateNew(SubscriptionViewModel subscription)
        {
            // A scheduled frequency change wins over the current one. For example, if the current
            // frequency is A and a change to B is scheduled, the form shows B. Without a scheduled
            // change it shows A.
            BillingFrequency billingFrequency = subscription.BillingFrequency;
            if (subscription.NextBillingFrequency != null)
                billingFrequency = subscription.NextBillingFrequency.BillingFrequency;

            AutoRenewSettings? autoRenewSettings = null;
            // A new AutoRenewSettings instance is built, so edits to the form object do not change
            // the settings object held by the source subscription. Null stays null.
            if (subscription.AutoRenewSettings != null)
            {
                autoRenewSettings = new AutoRenewSettings
                {
                    Term = subscription.AutoRenewSettings.Term,
                    BillingFrequency = subscription.AutoRenewSettings.BillingFrequency,
                    Quantity = subscription.AutoRenewSettings.Quantity,
                    CustomTermEndDate = subscription.AutoRenewSettings.CustomTermEndDate
                };
            }


            return new SubscriptionBaseInfoViewModel
            {
                Name = subscription.Name,
                Quantity = subscription.Quantity,
                NextBillingFrequency = billingFrequency,
                AutoRenewEnabled = subscription.AutoRenewEnabled,
                AutoRenewSettings = autoRenewSettings
            };
        }

    }
}

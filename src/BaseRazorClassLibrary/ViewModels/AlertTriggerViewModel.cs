/*
 * Defines the payloads recorded when an alert fires and the view model for an alert trigger's
 * policy, threshold and severity. The two nested payload types have private setters, so their
 * values can only be set through their constructors, which System.Text.Json calls because of
 * JsonConstructor. AlertTriggerViewModel checks its threshold Value with data annotations. Of its
 * three constructors, only one assigns Severity.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.Validators;

namespace BaseRazorClassLibrary.ViewModels.Alerts;

/// <summary>
/// The protected constructor means only derived types, such as the two nested payloads, can be
/// created.
/// </summary>
public abstract class AlertTriggerData
{
    protected AlertTriggerData()
    {
    }

    public class BudgetThresholdAlertTriggerData : AlertTriggerData
    {
        /// <summary>
        /// Only threshold is required. Every other argument defaults to null, so a JSON payload
        /// that omits those fields still deserializes, with the properties left null.
        /// </summary>
        [JsonConstructor]
        public BudgetThresholdAlertTriggerData(
            decimal threshold,
            decimal? currentValue = null,
            decimal? monthlyBudget = null,
            decimal? revenuePrice = null,
            string? currency = null)
        {
            Threshold = threshold;
            CurrentValue = currentValue;
            MonthlyBudget = monthlyBudget;
            RevenuePrice = revenuePrice;
            Currency = currency;
        }

        /// <summary>
        /// Always present. The nullable properties below may be null when the payload did not carry
        /// them.
        /// </summary>
        public decimal Threshold { get; private set; }

        public decimal? CurrentValue { get; private set; }

        public decimal? MonthlyBudget { get; private set; }

        public decimal? RevenuePrice { get; private set; }

        public string? Currency { get; private set; }
    }

    public class UnexpectedConsumptionAlertTriggerData : AlertTriggerData
    {
        /// <summary>
        /// Built the same way as the budget payload: only threshold is required and the other
        /// values default to null.
        /// </summary>
        [JsonConstructor]
        public UnexpectedConsumptionAlertTriggerData(
            decimal threshold,
            decimal? currentValue = null,
            decimal? dailyCostRevenuePrice = null,
            decimal? averageCostRevenuePrice = null,
            string? currency = null)
        {
            Threshold = threshold;
            CurrentValue = currentValue;
            DailyCostRevenuePrice = dailyCostRevenuePrice;
            AverageCostRevenuePrice = averageCostRevenuePrice;
            Currency = currency;
        }

        public decimal Threshold { get; private set; }

        public decimal? CurrentValue { get; private set; }

        public decimal? DailyCostRevenuePrice { get; private set; }

        public decimal? AverageCostRevenuePrice { get; private set; }

        public string? Currency { get; private set; }
    }
}

public class AlertTriggerViewModel
{
    /// <summary>
    /// Used for deserialization. Severity is not a constructor parameter, but because it has a
    /// public setter, System.Text.Json fills it after construction when the JSON contains it.
    /// </summary>
    [JsonConstructor]
    public AlertTriggerViewModel(AlertPolicy alertPolicy, decimal value)
    {
        AlertPolicy = alertPolicy;
        Value = value;
    }

    /// <summary>
    /// When no severity is passed, Severity falls back to Medium. The default value of 0m fails the
    /// Value validation until a positive number is set.
    /// </summary>
    public AlertTriggerViewModel(AlertPolicy policy, decimal value = 0m, AlertSeverity? alertSeverity = null)
    {
        AlertPolicy = policy;
        Value = value;
        Severity = alertSeverity ?? AlertSeverity.Medium;
    }

    /// <summary>
    /// The swapped parameter order keeps this signature apart from the others. A call such as new
    /// AlertTriggerViewModel(policy, 5m) binds to the two-parameter constructor above rather than
    /// the optional-parameter one, so Severity stays unassigned.
    /// </summary>
    public AlertTriggerViewModel(decimal value, AlertPolicy policy)
    {
        AlertPolicy = policy;
        Value = value;
    }

    public Guid Id { get; set; }

    public AlertPolicy AlertPolicy { get; set; }

    /// <summary>
    /// MinimumExclusive makes zero itself invalid. For example, 0 and -1 fail while 0.01 passes,
    /// each with a localized error message.
    /// </summary>
    [Required(ErrorMessageResourceName = nameof(Resources.AlertValueRequired),
        ErrorMessageResourceType = typeof(Resources))]
    [Minimum(Minimum = 0, MinimumExclusive = true, ErrorMessageResourceName =
        nameof(Resources.AlertValueMustBeGreaterThan0), ErrorMessageResourceType = typeof(Resources))]
    public decimal Value { get; set; }

    public AlertSeverity Severity { get; set; }
}

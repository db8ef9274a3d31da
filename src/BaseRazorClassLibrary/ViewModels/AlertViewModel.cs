/*
 * Flat view model for a detected alert: the affected entity, first and last detection times,
 * status, resolution, policy and severity, with the trigger payload kept as text.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Alerts;

public class AlertViewModel
{
    public Guid Id { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime LastDetected { get; set; }
    public Guid EntityId { get; set; }
    public string EntityType { get; set; }
    public string EntityName { get; set; }
    public AlertStatus Status { get; set; }
    public AlertResolution Resolution { get; set; }
    public AlertPolicy Policy { get; set; } = null!;
    public AlertSeverity Severity { get; set; } = null!;

    /// <summary>
    /// Kept as a string, so reading its fields needs a separate deserialization step by the
    /// consumer.
    /// </summary>
    public string? AlertTriggerData { get; set; }
}

/*
 * Base for telemetry records, giving each one the version, environment and application name it
 * came from.
 */
namespace BaseRazorClassLibrary.Models
{
    public abstract class TelemetryModel
    {
        public string Version { get; set; }
        public string Environment { get; set; }
        public string ApplicationName { get; set; }
    }
}

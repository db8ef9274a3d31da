/*
 * Holds the version, environment and application name bound from the Telemetry configuration
 * section.
 */
namespace BaseRazorClassLibrary.Options
{
    public class TelemetryBasePropertiesOptions
    {
        public string Version { get; set; }
        public string Environment { get; set; }
        public string ApplicationName { get; set; }
    }
}

/*
 * Log entry extending TelemetryModel with a message and a severity level. CreateNew builds one in
 * a single call and also sets Version, Environment and ApplicationName, which are not declared in
 * this class.
 */
using BaseRazorClassLibrary.Enums;

namespace BaseRazorClassLibrary.Models
{
    public class LogModel : TelemetryModel
    {
        public string Message { get; set; }
        public LogEventLevel SeverityLevel { get; set; }

        public static LogModel CreateNew(string message, LogEventLevel severityLevel, string version, string environment, string applicationName)
        {
            return new LogModel { Message = message, SeverityLevel = severityLevel, Version = version, Environment = environment, ApplicationName = applicationName };
        }
    }
}

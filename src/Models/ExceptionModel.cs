/*
 * Builds a log entry for a failure. It flattens an exception into its full type name, message and
 * stack trace as strings, next to the severity and the app's version, environment and name.
 */
using BaseRazorClassLibrary.Enums;

namespace BaseRazorClassLibrary.Models
{
    public class ExceptionModel : LogModel
    {
        public string ExceptionType { get; set; }
        public string ExceptionMessage { get; set; }
        public string StackTrace { get; set; }

        /// <summary>
        /// A null exception is allowed: the three exception fields stay null, and only the message,
        /// severity and app fields are set. StackTrace is also null for an exception that was
        /// created but never thrown.
        /// </summary>
        public static ExceptionModel Create(string message, Exception exception, LogEventLevel severityLevel, string version, string environment, string applicationName)
        {
            return new ExceptionModel
            {
                Message = message,
                ExceptionType = exception?.GetType().FullName,
                ExceptionMessage = exception?.Message,
                StackTrace = exception?.StackTrace,
                SeverityLevel = severityLevel,
                Version = version,
                Environment = environment,
                ApplicationName = applicationName
            };
        }
    }
}

/*
 * Lists log levels valued 0 for Verbose through 5 for Fatal, in declared order.
 */
namespace BaseRazorClassLibrary.Enums
{
    public enum LogEventLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}

/*
 * Declares an asynchronous conversion from a UTC time to local time.
 */
namespace BaseRazorClassLibrary.Services;

public interface IDateTimeService
{
    Task<DateTime> ToLocalTime(DateTime utcTime);
}

/*
 * Converts a UTC time to the user's browser locale through a JavaScript function that receives an
 * ISO 8601 string.
 */
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Services;

public class DateTimeService : IDateTimeService
{
    private readonly IJSRuntime _jsRuntime;

    public DateTimeService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task<DateTime> ToLocalTime(DateTime utcTime)
    {
        // The kind is relabelled as UTC without shifting ticks, so 10:00 is always sent as
        // T10:00:00.0000000Z.
        utcTime = new DateTime(utcTime.Ticks, DateTimeKind.Utc);

        return await _jsRuntime.InvokeAsync<DateTime>(
            "TransformDateTimeToUserLocale", utcTime.ToString("o"));
    }
}

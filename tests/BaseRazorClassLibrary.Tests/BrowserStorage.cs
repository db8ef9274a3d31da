/*
 * Test double for IJSRuntime. It answers the sessionStorage and localStorage getItem, setItem and
 * removeItem calls from one in-memory Items dictionary, so both storages share the same keys. Any
 * other identifier throws InvalidOperationException.
 */
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Tests;

/// <summary>
/// The browser's sessionStorage and localStorage as the services reach them through JS interop.
/// </summary>
public class BrowserStorage : IJSRuntime
{
    public Dictionary<string, string?> Items { get; } = new();

    public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object?[]? args)
    {
        // The key is read from args[0] and the value from args[1]; setItem overwrites an existing
        // key.
        object? result = identifier switch
        {
            "sessionStorage.getItem" or "localStorage.getItem" => Items.GetValueOrDefault((string)args![0]!),
            "sessionStorage.setItem" or "localStorage.setItem" => Items[(string)args![0]!] = (string?)args[1],
            "sessionStorage.removeItem" or "localStorage.removeItem" => Items.Remove((string)args![0]!),
            _ => throw new InvalidOperationException(identifier)
        };
        // A result that is not a TValue, such as null from getItem on a missing key, comes back as
        // default.
        return ValueTask.FromResult(result is TValue value ? value : default!);
    }

    /// <summary>
    /// The cancellation token is ignored, and every call completes synchronously.
    /// </summary>
    public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object?[]? args)
        => InvokeAsync<TValue>(identifier, args);
}

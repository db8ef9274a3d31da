/*
 * Exposes the browser's sessionStorage to .NET code through JS interop, calling setItem, getItem
 * and removeItem by name. Values are strings, and getItem yields null for an absent key.
 */
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Services;

public class SessionStorageService : ISessionStorageService
{
    private readonly IJSRuntime _jsRuntime;

    public SessionStorageService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task SetItem(string key, string value)
    {
        await _jsRuntime.InvokeVoidAsync("sessionStorage.setItem", key, value);
    }

    public async Task<string> GetItem(string key)
    {
        return await _jsRuntime.InvokeAsync<string>("sessionStorage.getItem", key);
    }

    public async Task RemoveItem(string key)
    {
        await _jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", key);
    }
}

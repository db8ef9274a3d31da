/*
 * Async key-value store of strings, with set, get and remove by key.
 */
namespace BaseRazorClassLibrary.Services;

public interface ISessionStorageService
{
    Task SetItem(string key, string value);
    Task<string> GetItem(string key);
    Task RemoveItem(string key);
}

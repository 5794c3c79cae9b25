/*
 * Wraps the synchronous browser local storage service so that reads fall back to a supplied
 * default. Get seeds missing or unreadable keys with that default through Set, and Set stores an
 * empty object in place of null.
 */
using Blazored.LocalStorage;

namespace WebApp.Support.Storage;

public class LocalStorage : ILocalStorage
{
    private readonly ISyncLocalStorageService _syncLocalStorageService;

    public LocalStorage(ISyncLocalStorageService syncLocalStorageService)
    {
        _syncLocalStorageService = syncLocalStorageService;
    }

    public void Clear(bool clearCriticalKeys)
    {
        var keys = _syncLocalStorageService.Keys();

        foreach (var key in keys)
        {
            Console.WriteLine("Key: " + key);
        }
    }

    public TItem Get<TItem>(string key, TItem defaultValue)
    {
        if (!_syncLocalStorageService.ContainKey(key))
        {
            Set(key, defaultValue);
        }

        // Stays default when deserialization fails, so the catch path returns defaultValue after
        // overwriting the unreadable entry.
        var value = default(TItem);

        try
        {
            value = _syncLocalStorageService.GetItem<TItem>(key);
        }
        catch (System.Text.Json.JsonException)
        {
            Set(key, defaultValue);
        }

        return value ?? defaultValue;
    }

    public void Set<TItem>(string key, TItem value)
    {
        _syncLocalStorageService.SetItem(key, value ?? new object());
    }
}

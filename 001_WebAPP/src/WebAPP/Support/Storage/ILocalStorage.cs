namespace WebApp.Support.Storage;

/// <summary>
/// Synchronous access to the browser's local storage (LocalStorage implements it).
/// </summary>
public interface ILocalStorage
{
    void Clear(bool clearCriticalKeys);

    TItem Get<TItem>(string key, TItem defaultValue = default);

    void Set<TItem>(string key, TItem value);
}

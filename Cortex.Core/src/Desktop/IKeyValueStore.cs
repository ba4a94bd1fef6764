namespace Cortex.Core.Desktop;

/// <summary>Saved string values by key.</summary>
public interface IKeyValueStore
{
    string? GetString(string key);

    void SetString(string key, string value);

    void Remove(string key);
}

namespace Cortex.Core.Features.Privacy;

/// <summary>The user's saved settings, as strings by key.</summary>
public interface IUserSettings
{
    /// <summary>The saved value, or null when the key is unset.</summary>
    string? Get(string key);

    /// <summary>Saves a value; null removes the key.</summary>
    void Set(string key, string? value);
}

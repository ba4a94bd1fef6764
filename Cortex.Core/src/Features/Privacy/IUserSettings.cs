namespace Cortex.Core.Features.Privacy;

/// <summary>The user's saved settings, as strings by key.</summary>
public interface IUserSettings
{
    /// <summary>The saved value, or null when the key is unset.</summary>
    string? Get(string key);

    /// <summary>Saves a value; null removes the key.</summary>
    void Set(string key, string? value);

    /// <summary>The key of <see cref="LocalCallClassificationOn"/>.</summary>
    const string LocalCallClassificationKey = "aiTools.localCallClassification";

    /// <summary>Whether the service is asked to classify calls on this PC (so the edge may answer them).</summary>
    bool LocalCallClassificationOn => Get(LocalCallClassificationKey) == "true";
}

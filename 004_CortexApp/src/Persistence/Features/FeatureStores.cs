using Cortex.Core.Features.Privacy;

namespace Cortex.App.Persistence.Features;

/// <summary>The feature stores the app shares, all over the same user settings.</summary>
public sealed class FeatureStores
{
    public FeatureStores(IUserSettings userSettings, HttpClient http)
    {
        UserSettings = userSettings;
        Privacy = new PrivacyStore(userSettings, http);
    }

    /// <summary>The saved user settings every store reads.</summary>
    public IUserSettings UserSettings { get; }

    public PrivacyStore Privacy { get; }
}

using Cortex.App.Pages.Personalize.Adapters;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Keyterms;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;

namespace Cortex.App.Persistence.Features;

/// <summary>The feature stores the app shares, all over the same user settings.</summary>
public sealed class FeatureStores
{
    /// <param name="browser">Where web pages open (a connector's sign-in page among them).</param>
    public FeatureStores(IUserSettings userSettings, HttpClient http, IBrowserOpener browser)
    {
        UserSettings = userSettings;
        Browser = browser;
        Profile = new ProfileStore(http);
        Connectors = new ConnectorStore(http, new BrowserOpenerConnectorBridge(browser));
        Calls = new CallHistoryStore(http);
        Privacy = new PrivacyStore(userSettings, http);
        Keyterms = new KeytermsStore(http);
    }

    /// <summary>The saved user settings every store reads.</summary>
    public IUserSettings UserSettings { get; }

    public PrivacyStore Privacy { get; }

    /// <summary>The user's own words for speech to listen out for.</summary>
    public KeytermsStore Keyterms { get; }

    /// <summary>Opens web pages in the system browser.</summary>
    public IBrowserOpener Browser { get; }

    /// <summary>The signed-in user's profile.</summary>
    public ProfileStore Profile { get; }

    /// <summary>The user's connected apps.</summary>
    public ConnectorStore Connectors { get; }

    /// <summary>The user's finished calls.</summary>
    public CallHistoryStore Calls { get; }
}

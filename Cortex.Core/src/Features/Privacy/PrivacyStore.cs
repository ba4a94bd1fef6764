namespace Cortex.Core.Features.Privacy;

/// <summary>
/// Transcript saving and usage sharing. Both switches are kept in the user's settings; turning
/// transcripts off also deletes the saved ones on the assistant's server
/// (<c>DELETE v1/transcripts</c>), and only takes effect once that worked.
/// </summary>
public sealed class PrivacyStore
{
    public const string SaveTranscriptsKey = "privacy.saveTranscripts";
    public const string ShareUsageDataKey = "privacy.shareUsageData";
    public const string ClearFailed = "Couldn't delete your transcripts. Try again.";

    private readonly IUserSettings settings;
    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public PrivacyStore(IUserSettings settings, HttpClient http)
    {
        this.settings = settings;
        this.http = http;
    }

    public event Action? Changed;

    /// <summary>On unless turned off.</summary>
    public bool SaveTranscripts => settings.Get(SaveTranscriptsKey) != "false";

    /// <summary>Off unless turned on.</summary>
    public bool ShareUsageData => settings.Get(ShareUsageDataKey) == "true";

    public bool IsClearing { get; private set; }

    /// <summary>The last failed deletion; cleared by the next change to transcript saving.</summary>
    public string? LastError { get; private set; }

    public void EnableTranscripts()
    {
        settings.Set(SaveTranscriptsKey, "true");
        LastError = null;
        Changed?.Invoke();
    }

    public async Task DisableTranscriptsAndDeleteAsync()
    {
        IsClearing = true;
        LastError = null;
        Changed?.Invoke();
        var deleted = false;
        try
        {
            using var response = await http.DeleteAsync("v1/transcripts").ConfigureAwait(false);
            deleted = response.IsSuccessStatusCode;
        }
        catch (Exception error) when (error is HttpRequestException or TaskCanceledException)
        {
        }
        if (deleted)
            settings.Set(SaveTranscriptsKey, "false");
        else
            LastError = ClearFailed;
        IsClearing = false;
        Changed?.Invoke();
    }

    public void SetShareUsageData(bool share)
    {
        settings.Set(ShareUsageDataKey, share ? "true" : "false");
        Changed?.Invoke();
    }
}

using System.Net.Http.Json;

namespace Cortex.Core.Features.Profile;

/// <summary>
/// The user's profile and texting state, read from and written to the assistant's server
/// (<c>v1/profile</c>, <c>v1/profile/sms</c>, <c>v1/account</c>). Changed fires after every load,
/// save and deletion, on whatever thread finished it.
/// </summary>
public sealed class ProfileStore
{
    public const string LoadFailed = "Couldn't load your profile.";
    public const string SaveFailed = "Couldn't save your changes.";
    public const string DeleteFailed = "Couldn't delete your account. Try again.";

    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ProfileStore(HttpClient http) => this.http = http;

    public event Action? Changed;

    /// <summary>Null until the first successful load, and again after the account is deleted.</summary>
    public UserProfile? Profile { get; private set; }

    public SmsState? Sms => Profile?.Sms;

    /// <summary>The saved name, or null when it is blank.</summary>
    public string? DisplayName => string.IsNullOrWhiteSpace(Profile?.Name) ? null : Profile!.Name!.Trim();

    /// <summary>The last load or save failure; cleared by the next success.</summary>
    public string? LastError { get; private set; }

    public bool IsDeleting { get; private set; }

    public string? DeleteError { get; private set; }

    public async Task LoadAsync()
    {
        try
        {
            Profile = await http.GetFromJsonAsync<UserProfile>("v1/profile", ServerJson.Options).ConfigureAwait(false);
            LastError = null;
        }
        catch (Exception error) when (error is HttpRequestException or System.Text.Json.JsonException or TaskCanceledException)
        {
            LastError = LoadFailed;
        }
        Changed?.Invoke();
    }

    /// <summary>Sends the changed fields; true when the server took them.</summary>
    public Task<bool> UpdateAsync(ProfileUpdate update) =>
        SendAsync<UserProfile>("v1/profile", update.Fields, profile => Profile = profile);

    public Task<bool> SetSmsEnabledAsync(bool enabled) =>
        SendSmsAsync("sms_enabled", enabled);

    public Task<bool> SetSmsConversationalEnabledAsync(bool enabled) =>
        SendSmsAsync("sms_conversational_enabled", enabled);

    /// <summary>Deletes the account (a guest's when anonymous); true when it is gone.</summary>
    public async Task<bool> DeleteAccountAsync(bool isAnonymous)
    {
        IsDeleting = true;
        DeleteError = null;
        Changed?.Invoke();
        var deleted = false;
        try
        {
            using var response = await http.DeleteAsync("v1/account?anonymous=" + (isAnonymous ? "true" : "false")).ConfigureAwait(false);
            deleted = response.IsSuccessStatusCode;
        }
        catch (Exception error) when (error is HttpRequestException or TaskCanceledException)
        {
        }
        IsDeleting = false;
        if (deleted)
            Profile = null;
        else
            DeleteError = DeleteFailed;
        Changed?.Invoke();
        return deleted;
    }

    private Task<bool> SendSmsAsync(string field, bool value) =>
        SendAsync<SmsState>("v1/profile/sms", new Dictionary<string, object?> { [field] = value },
            sms => Profile = (Profile ?? new UserProfile()) with { Sms = sms });

    /// <summary>PATCHes the fields; the server answers with the whole updated record.</summary>
    private async Task<bool> SendAsync<T>(string path, IReadOnlyDictionary<string, object?> body, Action<T> apply)
    {
        var ok = false;
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Patch, path) { Content = JsonContent.Create(body, options: ServerJson.Options) };
            using var response = await http.SendAsync(request).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                var reply = await response.Content.ReadFromJsonAsync<T>(ServerJson.Options).ConfigureAwait(false);
                if (reply is not null)
                    apply(reply);
                ok = true;
            }
        }
        catch (Exception error) when (error is HttpRequestException or System.Text.Json.JsonException or TaskCanceledException)
        {
        }
        LastError = ok ? null : SaveFailed;
        Changed?.Invoke();
        return ok;
    }
}

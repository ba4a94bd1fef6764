using System.Net.Http.Json;
using System.Text.Json;
using Cortex.Core.Features.Profile;

namespace Cortex.Core.Features.Reach;

/// <summary>
/// How the assistant reaches the user, over the assistant's API (<c>GET</c>/<c>PUT v1/reach</c>),
/// with the hint read from the user's profile.
/// </summary>
public sealed class ReachStore
{
    private readonly HttpClient http;
    private readonly ProfileStore profile;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ReachStore(HttpClient http, ProfileStore profile)
    {
        this.http = http;
        this.profile = profile;
    }

    public event Action? Changed;

    public ReachChannel Channel { get; private set; } = ReachChannel.BriefingOnly;

    public bool IsLoaded { get; private set; }

    public bool IsSaving { get; private set; }

    public ReachHint? Hint => ReachHints.For(Channel, profile.Profile);

    public string? HintCopy => Hint is { } hint ? ReachHints.Copy(hint, profile.Sms?.SmsReplyNumber) : null;

    public async Task LoadAsync()
    {
        try
        {
            var reply = await http.GetFromJsonAsync<ChannelBody>("v1/reach").ConfigureAwait(false);
            Channel = ReachChannels.Parse(reply?.channel);
            IsLoaded = true;
        }
        catch (Exception error) when (error is HttpRequestException or JsonException or TaskCanceledException)
        {
        }
        Changed?.Invoke();
    }

    /// <summary>The channel changes once the server has it; a refused save leaves it as it was.</summary>
    public async Task SetChannelAsync(ReachChannel channel)
    {
        IsSaving = true;
        Changed?.Invoke();
        try
        {
            using var response = await http.PutAsJsonAsync("v1/reach", new ChannelBody(ReachChannels.Wire(channel))).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
                Channel = channel;
        }
        finally
        {
            IsSaving = false;
            Changed?.Invoke();
        }
    }

    private sealed record ChannelBody(string? channel);
}

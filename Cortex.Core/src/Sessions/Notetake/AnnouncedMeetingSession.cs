namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// A meeting session whose first words are its recording disclosure: once the session has
/// started, the consent notice plays; stopping the meeting cuts the notice short.
/// </summary>
public sealed class AnnouncedMeetingSession(INotetakeSession inner, MeetingConsentNotice notice) : INotetakeSession
{
    private readonly CancellationTokenSource _stop = new();
    private volatile bool _announcing;
    private volatile bool _stopped;

    public event Action<NotetakeState>? Changed
    {
        add => inner.Changed += value;
        remove => inner.Changed -= value;
    }

    public NotetakeState State => inner.State;

    /// <summary>The notice is playing.</summary>
    public bool Announcing => _announcing;

    /// <summary>The meeting was stopped through this session.</summary>
    public bool Stopped => _stopped;

    /// <summary>
    /// Starts the meeting; when it started, the notice begins at once and plays on while the
    /// meeting runs.
    /// </summary>
    public async Task<bool> StartAsync(string? sessionId = null, CancellationToken ct = default)
    {
        var started = await inner.StartAsync(sessionId, ct).ConfigureAwait(false);
        if (!started || _stopped) return started;
        _announcing = true;
        _ = AnnounceAsync();
        return true;
    }

    private async Task AnnounceAsync()
    {
        try
        {
            await notice.PlayAsync(_stop.Token).ConfigureAwait(false);
        }
        finally
        {
            _announcing = false;
        }
    }

    public void Stop(bool finalize)
    {
        StopNotice();
        inner.Stop(finalize);
    }

    public Task StopAndDrainAsync(bool finalize)
    {
        StopNotice();
        return inner.StopAndDrainAsync(finalize);
    }

    private void StopNotice()
    {
        _stopped = true;
        if (_announcing) _stop.Cancel();
    }

    public void SetPaused(bool paused) => inner.SetPaused(paused);

    public void SetSuspended(bool suspended) => inner.SetSuspended(suspended);

    public void Rename(int index, string name) => inner.Rename(index, name);

    public void AskAgent(string text) => inner.AskAgent(text);

    public void EndConversation() => inner.EndConversation();

    public void RefreshNotes() => inner.RefreshNotes();

    public void SetOutputMuted(bool muted) => inner.SetOutputMuted(muted);

    public void SetSpokenAnswers(bool on) => inner.SetSpokenAnswers(on);

    public void OpenAskWindow() => inner.OpenAskWindow();

    public async ValueTask DisposeAsync()
    {
        StopNotice();
        await inner.DisposeAsync().ConfigureAwait(false);
        _stop.Dispose();
    }
}

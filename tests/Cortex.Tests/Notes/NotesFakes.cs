/*
 * A fake recording session that adopts whatever state a test pushes and raises Changed with it. It
 * records questions asked, spoken-answer toggles, the finalize flag passed to stop, and disposal.
 * Every other call does nothing.
 */
using Cortex.Core.Desktop;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Notes;


/// <summary>The recording's outside end (capture and the server's socket): it reports whatever state the test pushes.</summary>
internal sealed class FakeNotetakeSession : INotetakeSession
{
    /// <summary>
    /// Questions exactly as they reached the session, so tests can see trimming and blank
    /// filtering.
    /// </summary>
    public readonly List<string> Asked = [];
    public readonly List<bool> SpokenAnswers = [];
    /// <summary>
    /// Stays null until stop is called, then holds the last finalize flag passed in.
    /// </summary>
    public bool? StoppedWithFinalize;
    public bool Disposed;

    public event Action<NotetakeState>? Changed;

    public NotetakeState State { get; private set; } = NotetakeState.Initial;

    /// <summary>
    /// State is assigned before Changed is raised, so a handler that reads State sees the new
    /// value.
    /// </summary>
    public void Push(Func<NotetakeState, NotetakeState> next) => Changed?.Invoke(State = next(State));

    public Task<bool> StartAsync(string? sessionId = null, CancellationToken ct = default) => Task.FromResult(true);

    public void Stop(bool finalize) => StoppedWithFinalize = finalize;

    public Task StopAndDrainAsync(bool finalize)
    {
        StoppedWithFinalize = finalize;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Pausing goes through Push, so listeners see the Paused flag change.
    /// </summary>
    public void SetPaused(bool paused) => Push(state => state with { Paused = paused });

    public void SetSuspended(bool suspended) { }

    public void Rename(int index, string name) { }

    public void AskAgent(string text) => Asked.Add(text);

    public void EndConversation() { }

    public void RefreshNotes() { }

    public void SetSpokenAnswers(bool on) => SpokenAnswers.Add(on);

    public ValueTask DisposeAsync()
    {
        Disposed = true;
        return ValueTask.CompletedTask;
    }

    /// <summary>A live, connected recording.</summary>
    public static NotetakeState Live(string? id = null) => NotetakeState.Initial with
    {
        StartedAt = DateTimeOffset.UnixEpoch,
        Connected = true,
        ModeActive = true,
        SessionId = id,
    };
}

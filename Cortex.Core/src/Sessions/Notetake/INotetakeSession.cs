namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// One notetake recording: it captures, reports each new <see cref="NotetakeState"/> through
/// <see cref="Changed"/> (off the UI thread), and takes the listener's controls. The controls a
/// session has no use for do nothing by default.
/// </summary>
public interface INotetakeSession : IAsyncDisposable
{
    event Action<NotetakeState>? Changed;

    NotetakeState State { get; }

    /// <summary>Starts recording, adding to <paramref name="sessionId"/> when given; false when it could not start.</summary>
    Task<bool> StartAsync(string? sessionId = null, CancellationToken ct = default);

    /// <summary>Stops at once; a finalized stop asks for the notes.</summary>
    void Stop(bool finalize);

    /// <summary>Stops and waits until what was captured has been handed on.</summary>
    Task StopAndDrainAsync(bool finalize);

    void SetPaused(bool paused);

    void SetSuspended(bool suspended);

    /// <summary>Gives a speaker number a name.</summary>
    void Rename(int index, string name);

    /// <summary>Asks the assistant about the recording.</summary>
    void AskAgent(string text);

    void EndConversation();

    /// <summary>Asks for the notes to be made from the transcript now.</summary>
    void RefreshNotes();

    /// <summary>Keeps this computer's own loudspeaker out of the transcript, or lets it in.</summary>
    void SetOutputMuted(bool muted) { }

    /// <summary>Whether the assistant's answers are to be spoken aloud.</summary>
    void SetSpokenAnswers(bool on) { }

    /// <summary>Opens the window in which a question asked out loud is taken.</summary>
    void OpenAskWindow() { }
}

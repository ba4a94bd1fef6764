using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.App.Composition;

/// <summary>
/// What a photo booth event is told by the shell: the cross-page state it reads, the
/// actions it drives that need the model server or its downloads, and its own window and
/// graph. They belong to the shell and not to the event, so a page other than the booth's
/// own can read them.
/// </summary>
public interface IPhotoBoothEventHost
{
    /// <summary>Whether the user has a live Cognito sign-in, held or not.</summary>
    bool SignedIn { get; }

    /// <summary>Whether a usable copy of the model is in the app's settings folder.</summary>
    bool ModelDownloaded { get; }

    /// <summary>The download going now, if any.</summary>
    PhotoBoothDownloadState Download { get; }

    /// <summary>Whether the model server is up with the model already in memory, so a passage starts at once rather than waiting for it to page in.</summary>
    bool ModelLoaded { get; }

    /// <summary>Whether the model server is up and still loading the model.</summary>
    bool ModelStarting { get; }

    /// <summary>Resets the model server.</summary>
    void ResetModelServer();

    /// <summary>
    /// Resolves when the model is ready. Whatever it is used against should either skip this
    /// when the model is already in memory or put a timeout on it.
    /// </summary>
    /// <param name="stop">Ends the wait.</param>
    /// <returns>Whether the model is in memory once it ends.</returns>
    Task<bool> ReadyModelAsync(CancellationToken stop);

    /// <summary>Keeps the model server up while a passage is live on it.</summary>
    IDisposable HoldModel();

    /// <summary>Lets other models go before a passage.</summary>
    void LetOtherModelsGo();

    /// <summary>Tells the shell the booth page closed.</summary>
    void BoothClosed();

    /// <summary>
    /// Fixes the event's captions, letting the slow cleanup run once <paramref name="quiet"/>
    /// completes and until <paramref name="stop"/>.
    /// </summary>
    /// <param name="quiet">Completes once nothing else on the box is drawing the model.</param>
    /// <param name="stop">Ends the background fix.</param>
    Task FixCaptionsAsync(Task quiet, CancellationToken stop);

    /// <summary>Makes the call for the window the booth becomes.</summary>
    /// <param name="stage">The booth's own window.</param>
    /// <param name="hooks">What the passage does at each step, beyond the graph the call builds.</param>
    /// <returns>The event passage, or null when none can be made.</returns>
    IPhotoBoothEventCall? NewCall(IPhotoBoothWindow stage, PhotoBoothEventHooks hooks);

    /// <summary>Whether a speech server is up at all, and whether it is the right one.</summary>
    Task<(bool Up, bool Match)> CheckSpeechServerAsync();

    /// <summary>The speech server's memory figures.</summary>
    PhotoBoothSpeechServerMemory SpeechServerMemory();

    /// <summary>The command that puts this machine's model server on the current code and model, or null on a machine with nothing to put behind it.</summary>
    string? RestartScript { get; }

    /// <summary>Whether a backend is configured.</summary>
    bool FaceGated { get; }

    /// <summary>Runs the restart script until <paramref name="stop"/>.</summary>
    Task<PhotoBoothRestartOutcome> RunRestartScriptAsync(string script, CancellationToken stop);

    /// <summary>The most recently saved warm-up timings.</summary>
    PhotoBoothWarmupTimes LoadWarmupTimes();

    /// <summary>Records the warm-up timings.</summary>
    void SaveWarmupTimes(PhotoBoothWarmupTimes times);

    /// <summary>Clears the caches the event leaves behind on this machine; how many files and folders went.</summary>
    (int Cleared, int Failed) ClearWall();

    /// <summary>Free bytes on this machine's boot volume, where it can be told.</summary>
    long? FreeDiskBytes();

    /// <summary>Resource use of this process and its children.</summary>
    PhotoBoothProcessStats Stats();

    /// <summary>Whether a model server is up; it never starts one.</summary>
    bool JudgeUp { get; }

    /// <summary>An override of which camera the booth opens on.</summary>
    string? CameraPick { get; set; }

    /// <summary>Locks or releases the shell's own surfaces.</summary>
    void Lock(bool on);

    /// <summary>Shows the window the call sits on.</summary>
    /// <param name="call">The call to show.</param>
    /// <param name="keepLines">Whether to start from the lines it already holds.</param>
    void ShowCall(IPhotoBoothEventCall call, bool keepLines);

    /// <summary>Detaches the page's chat.</summary>
    void DetachChat();

    /// <summary>Forgets the booth's lines.</summary>
    void ClearChat();

    /// <summary>Shows the page's home screen, over whichever window or page is open now.</summary>
    void FreshScreen();

    /// <summary>Dismisses the booth window and puts its surfaces back, without touching the call.</summary>
    void DismissBooth();

    /// <summary>The page asked to dismiss the call.</summary>
    event Action EndAsked;

    /// <summary>The page asked to toggle microphone mute.</summary>
    event Action<bool> MuteAsked;
}

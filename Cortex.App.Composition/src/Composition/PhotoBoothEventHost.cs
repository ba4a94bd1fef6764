using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.Composition;

/// What the impellers say the speech server is spending.
public sealed record PhotoBoothSpeechServerMemory(long? PrivateMb,
                                           long? ResidentMb,
                                           bool Bloated)
{
    /// <summary>Nobody's got a handle open yet — the booth's first frame.</summary>
    public static readonly PhotoBoothSpeechServerMemory Unknown = new(null, null, false);
}

/// <summary>
/// The photo booth event's host: answers the event's questions and carries out its
/// requests through AppServices, the ShellViewModel and the booth's chat.
/// </summary>
public sealed class PhotoBoothEventHost : IPhotoBoothEventHost
{
    private readonly AppServices _services;
    private readonly ShellViewModel _shell;
    private readonly PhotoBoothChatSession _chat;
    private readonly Action<string> _log;

    public PhotoBoothEventHost(AppServices services, ShellViewModel shell,
                               PhotoBoothChatSession chat, Action<string> log)
    {
        _services = services;
        _shell = shell;
        _chat = chat;
        _log = log;
    }

    public bool SignedIn => _services.Auth.IsSignedIn;
    public bool ModelDownloaded => _services.PhotoBoothModelReady;
    public PhotoBoothDownloadState Download => _services.PhotoBoothDownloads.State;

    public bool ModelLoaded => _services.PhotoBoothServer.IsLoaded;
    public bool ModelStarting => _services.PhotoBoothServer.IsStarting;

    public void ResetModelServer()
    {
        // Reset only runs when the server reports it isn't available, so a usable server is never
        // torn down here.
        if (!_services.PhotoBoothServer.IsAvailable)
            _services.PhotoBoothServer.Reset();
    }

    public Task<bool> ReadyModelAsync(CancellationToken stop) =>
        _services.ReadyPhotoBoothAsync(stop);

    public IDisposable HoldModel() => _services.PhotoBoothServer.Hold();

    /// Free the other models while the booth's up.
    public void LetOtherModelsGo() => _services.LetOtherModelsGoForBooth();

    /// A booth event is closed.
    public void BoothClosed() => _services.PhotoBoothClosed();

    /// Fix the booth's captions; <paramref name="quiet"/> is the caller's own gate.
    public Task FixCaptionsAsync(Task quiet, CancellationToken stop) =>
        _services.FixPhotoBoothCaptionsAsync(quiet, stop);

    public IPhotoBoothEventCall NewCall(IPhotoBoothWindow stage, PhotoBoothEventHooks hooks) =>
        _services.PhotoBoothCall(stage, hooks);

    public async Task<(bool Up, bool Match)> CheckSpeechServerAsync()
    {
        var paths = await _services.CheckLocalSpeechAsync().ConfigureAwait(false);
        // A known answer from the server outranks the plain hearing flag.
        return (paths.ServerAnswers ?? paths.ServerHears, paths.ServerSpeaks);
    }

    /// The honest count of what the impellers say the speech server is spending.
    /// Unknown rather than zero when nobody's got a handle open — the booth's first frame.
    public PhotoBoothSpeechServerMemory SpeechServerMemory()
    {
        // One enumeration feeds the total, so the over-the-floor fact can never
        // disagree with the very number it says about.
        var impellers = PhotoBoothMemory.Impellers();
        // With no impellers the answer is Unknown, not zero, so a first frame never reads as a
        // server using no memory.
        if (impellers.Count == 0) return PhotoBoothSpeechServerMemory.Unknown;
        return new(
            PrivateMb: impellers.Sum(impeller => impeller.PrivateMb),
            ResidentMb: impellers.Sum(impeller => impeller.ResidentMb),
            Bloated: PhotoBoothSpeechServerSize.Of(impellers).Any);
    }

    /// A face-gated model is in the box.
    public bool FaceGated => _services.PhotoBoothFaceGated;

    public string? RestartScript
    {
        get
        {
            var script = _services.KeyValues.GetString("photo_booth_event_restart_script");
            // A stored empty string counts as no script, so callers see null for both a missing
            // key and a blank one.
            return script is { Length: > 0 } ? script : null;
        }
    }

    public Task<PhotoBoothRestartOutcome> RunRestartScriptAsync(
        string script, CancellationToken stop) =>
        // The script starts the speech server again, so it runs only while the server's license holds.
        _services.SpeechServer is { } store && !store.MayStart(SpeechServerTrigger.You)
            ? Task.FromResult(PhotoBoothRestartOutcome.Failed)
            : PhotoBoothSpeechServerScript.RunAsync(
                script, PhotoBoothSpeechServerRestart.ScriptMost, _log, stop);

    public PhotoBoothWarmupTimes LoadWarmupTimes() =>
        PhotoBoothWarmupTimes.Load(_services.PhotoBoothWarmupTimesFile);

    public void SaveWarmupTimes(PhotoBoothWarmupTimes times) =>
        times.Save(_services.PhotoBoothWarmupTimesFile);

    /// Clear the wall: how many were cleared and how many failed.
    public (int Cleared, int Failed) ClearWall() => _services.PhotoBoothWall.Clear();

    /// What's left on the disk the Album lives on, <c>null</c> when it can't be read.
    public long? FreeDiskBytes() => PhotoBoothProcess.FreeBytes(PhotoBoothAlbum.Folder);

    public PhotoBoothProcessStats Stats()
    {
        var speech = SpeechServerMemory();
        // Process-wide stats come first, and the two servers' figures are laid over them. The
        // speech figures stay null while the memory is Unknown.
        return PhotoBoothProcess.Stats() with
        {
            SpeechServerPrivateMb = speech.PrivateMb,
            SpeechServerResidentMb = speech.ResidentMb,
            ModelServerPrivateMb = _services.PhotoBoothServerPrivateMb()
        };
    }

    public bool JudgeUp => _services.PhotoBoothJudge.IsLoaded;

    public string? CameraPick
    {
        get => _services.KeyValues.GetString("photo_booth_camera");
        set
        {
            // A null pick removes the key instead of storing an empty value.
            if (value == null) _services.KeyValues.Remove("photo_booth_camera");
            else _services.KeyValues.SetString("photo_booth_camera", value);
        }
    }

    public void Lock(bool on)
    {
        // The booth call view model is built once, on the first lock, and kept after unlocking. It
        // captures the caller's SynchronizationContext, so the first Lock(true) decides where its
        // updates are posted.
        if (on && _shell.BoothCall == null)
            _shell.BoothCall = new CallViewModel(_chat, SynchronizationContext.Current, _shell.Call.OpenLink);
        _shell.IsEventLocked = on;
    }

    public void ShowCall(IPhotoBoothEventCall call, bool keepLines)
    {
        // The half-typed draft is wiped before a new call is shown. A call that isn't a
        // PhotoBoothCall is still presented but is never attached to the chat.
        if (_shell.BoothCall is { } booth) booth.Draft = string.Empty;
        if (call is PhotoBoothCall askedBooth) _chat.Attach(askedBooth, keepLines);
        _shell.PresentBooth();
    }

    public void DetachChat() => _chat.Detach();
    public void ClearChat() => _chat.Clear();

    /// <summary>
    /// Handlers are kept on the chat session itself, so they outlive this host unless removed
    /// through the same event.
    /// </summary>
    public event Action EndAsked { add => _chat.EndAsked += value; remove => _chat.EndAsked -= value; }
    public event Action<bool> MuteAsked { add => _chat.MuteAsked += value; remove => _chat.MuteAsked -= value; }

    /// A fresh conversation — not a text, not a mute, not a half-sent thought.
    public void FreshScreen()
    {
        // Both steps do nothing until a Lock(true) has created BoothCall.
        _shell.BoothCall?.SetOutputMuted(false);
        if (_shell.BoothCall is { } booth) booth.Draft = string.Empty;
    }

    public void DismissBooth()
    {
        _shell.DismissBooth();
    }
}

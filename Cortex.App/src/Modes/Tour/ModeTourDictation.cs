using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// Watches the window's dictation for one useful turn into an editable box, and moves the
/// dictation tour as dictation starts, lands, copies or fails.
/// </summary>
public sealed class ModeTourDictation(ModeTourStore store, ModeTourIdle idle, Action<string> log)
{
    private ModeTourStore store = store;
    private ModeTourIdle idle = idle;
    private Action<string> log = log;

    /// <summary>The dictation phase last seen.</summary>
    private PushToTalkPhase phase;
    /// <summary>The dictation outcome line last seen.</summary>
    private string? outcome;

    /// <summary>The words the last copied landing put on the clipboard.</summary>
    public string? Copied { get; private set; }

    private bool Mine => store.Tour?.Id == "dictation";

    /// <summary>Speech stops counting once the tour is done.</summary>
    private bool VoiceCounts => Mine && !store.IsDone;

    /// <summary>
    /// One commit landed. Only commits on the in-place path count; others are logged and
    /// ignored.
    /// </summary>
    public void Landed(PushToTalkLanded landed)
    {
        // Landings count only while the card is shown.
        if (!Mine || !store.ShowsCard) return;
        if (landed.Path != PushToTalkPath.InPlace) { log($"[tour] dictation ignored path={landed.Path.ToString().ToLowerInvariant()}"); return; }
        if (VoiceCounts) idle.Voice();
        switch (landed.Outcome)
        {
            case LandingOutcome.Applied:
                // Dropped returns null when nothing was lost, so Typed receives null in that case.
                store.Typed(landed.Turn, landed.After, landed.Words, ModeTourCleanup.Dropped(landed.Heard, landed.Words));
                store.Handle(landed.Way == PushToTalkWay.HandsFree ? ModeTourEvent.HandsFreeTyped : ModeTourEvent.PressHoldTyped);
                CatchUp();
                break;
            case LandingOutcome.Copied:
                // This is kept so that StillHolds can later check the clipboard against it and
                // TakeCopied can hand it over once.
                Copied = landed.Words;
                store.NotTyped(landed.Turn);
                store.Handle(ModeTourEvent.Copied);
                break;
            default:
                store.NotTyped(landed.Turn);
                log($"[tour] dictation landed outcome={landed.Outcome?.ToString() ?? "None"}");
                break;
        }
    }

    /// <summary>
    /// The dictation view changed. Hands-free starting and local speech going down are
    /// handled once, when they first show.
    /// </summary>
    public void Changed(PushToTalkView view)
    {
        // A view whose path is the enum's zero value is read as fully idle.
        if (view.Path == default(PushToTalkPath)) view = PushToTalkView.Idle;
        // The phase and outcome are recorded before the ownership check. That way, when this tour
        // starts, a state that was already showing is not taken for a new change.
        var previous = (phase, outcome);
        phase = view.Phase;
        outcome = view.Outcome;
        if (!Mine) return;
        // Only transcribing counts as work. Listening relies on Level and Voice to keep the reader
        // active.
        idle.Busy(view.Phase is PushToTalkPhase.Transcribing or PushToTalkPhase.StopTranscribing);
        var listening = view.Phase is PushToTalkPhase.Listening or PushToTalkPhase.Transcribing
            or PushToTalkPhase.LockedListening or PushToTalkPhase.StopTranscribing;
        store.Dictating(listening);
        store.Hearing(view.Turn, view.LiveText, listening);
        store.PressShows(view.Phase switch
        {
            PushToTalkPhase.Listening => ModeTourPress.Holding,
            PushToTalkPhase.LockedListening => ModeTourPress.HandsFree,
            PushToTalkPhase.Transcribing or PushToTalkPhase.StopTranscribing => ModeTourPress.Typing,
            _ => ModeTourPress.None
        });
        // This is edge-triggered: hands-free start is reported only on entering LockedListening.
        if (view.Phase == PushToTalkPhase.LockedListening && previous.phase != PushToTalkPhase.LockedListening)
            store.Handle(ModeTourEvent.HandsFreeStarted);
        // The failure is raised once, when it first appears. It is not raised again on every view
        // that repeats it.
        if (Failed(view.Phase, view.Outcome) is { } failure && Failed(previous.phase, previous.outcome) != failure)
            store.Handle(failure);
        // A view change can end hands-free while the tour is still waiting for that stop.
        CatchUp();
    }

    /// <summary>Tells the tour hands-free has stopped once dictation is no longer running.</summary>
    public void CatchUp()
    {
        if (!Mine || store.Awaits != ModeTourEvent.HandsFreeStopped) return;
        // Any other phase, including press-and-hold Listening, lets HandsFreeStopped through.
        if (phase is PushToTalkPhase.Transcribing or PushToTalkPhase.LockedListening || phase == PushToTalkPhase.StopTranscribing) return;
        store.Handle(ModeTourEvent.HandsFreeStopped);
    }

    /// <summary>The tour's microphone engine came up or fell silent.</summary>
    public void Listening(bool listening) { if (listening && VoiceCounts) idle.Voice(); }

    /// <summary>One RMS sample off the reader's microphone.</summary>
    public void Level(float level) { if (level >= VoiceLevel && VoiceCounts) idle.Voice(); }

    /// <summary>Takes the copied words, clearing them behind.</summary>
    public string? TakeCopied()
    {
        var words = Copied;
        Copied = null;
        return words;
    }

    /// <summary>Microphone level from which a sample counts as her speaking.</summary>
    public const float VoiceLevel = 0.02f;

    /// <summary>
    /// Whether the clipboard still ends with the copied words. Surrounding whitespace,
    /// trailing punctuation and case are not compared.
    /// </summary>
    public static bool StillHolds(string clipboard, string copied)
    {
        if (string.IsNullOrWhiteSpace(clipboard) || string.IsNullOrWhiteSpace(copied)) return false;
        // Example: "Hello there." becomes "Hello there", and the clipboard text "notes: hello
        // there!" still holds it.
        static string Bare(string text) => text.Trim().TrimEnd('.', '?', '!', ',', ';', ':').TrimEnd();
        var was = Bare(copied);
        // Copied text made only of punctuation trims to empty. Without the length check,
        // EndsWith("") would always match.
        return was.Length > 0 && Bare(clipboard).EndsWith(was, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Local speech being down, read off a failed copy.</summary>
    private static ModeTourEvent? Failed(PushToTalkPhase phase, string? line) =>
        phase == PushToTalkPhase.CopyFailed && line == "Local speech isn't running" ? ModeTourEvent.SpeechDown : null;
}

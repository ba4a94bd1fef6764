namespace Cortex.App.PushToTalk;

using Cortex.App.ViewModels;
using Cortex.Core.Desktop.PushToTalk;

/// <summary>Answers the push-to-talk page's call state off the call page's own view model, and reports its
/// mute back through the same path the call page's mute button uses.</summary>
/// <remarks>A request stops being an instruction once this view model reports the state it asked for, either
/// way; until then the request stands ahead of the call page's own setting.</remarks>
public sealed class PushToTalkCall : IPushToTalkCall
{
    readonly CallViewModel call;
    readonly Func<bool> offlineCommandsOn;
    readonly Action stopOfflineCommands;
    readonly Func<bool> meetingRecording;
    readonly Func<bool> codingTourListens;
    readonly Func<bool> boothListens;
    /// <summary>
    /// Null while no request is outstanding; SetMicMuted sets it and Settle clears it.
    /// </summary>
    bool? requested;

    /// <summary>Answers the call page's state through <paramref name="call"/>, asks
    /// <paramref name="offlineCommandsOn"/> on and <paramref name="stopOfflineCommands"/> off the offline
    /// commands, and reads meeting and coding-tour recording from the app loop's state reads.</summary>
    public PushToTalkCall(
        CallViewModel call, Func<bool> offlineCommandsOn, Action stopOfflineCommands,
        Func<bool>? meetingRecording = null, Func<bool>? codingTourListens = null, Func<bool>? boothListens = null)
    {
        // call must be non-null, because the constructor subscribes to its PropertyChanged.
        this.call = call;
        this.offlineCommandsOn = offlineCommandsOn;
        this.stopOfflineCommands = stopOfflineCommands;
        // A missing reader counts as never recording or listening.
        this.meetingRecording = meetingRecording ?? (() => false);
        this.codingTourListens = codingTourListens ?? (() => false);
        this.boothListens = boothListens ?? (() => false);

        // A newly opened app finishes connecting after the store is built; the moment the call page overwrites
        // the guess is when no key press is left to correct it.
        call.PropertyChanged += (_, _) => Settle();
    }

    /// <summary>True while the call page's call is active.</summary>
    public bool IsUp => call.IsActive;

    /// <summary>Whether the call page has its mic off, a request standing ahead of the page's own flag.</summary>
    public bool IsMuted => call.IsActive && requested is { } wanted ? wanted : call.IsMuted;

    /// <summary>Asks the call page to mute or unmute its mic, as its own mute button does; owns a flip only
    /// while the call is carrying.</summary>
    public void SetMicMuted(bool muted)
    {
        // The request is stored before the call is told, so a change the call reports
        // synchronously already finds it and clears it in Settle.
        requested = muted;
        call.SetMicMuted(muted);
    }

    /// <summary>Whether the offline commands are carrying a turn, so a key press is asked for rather than
    /// forwarded.</summary>
    public bool OfflineCommandsOn => offlineCommandsOn();

    /// <summary>Stops the offline commands.</summary>
    public void StopOfflineCommands() => stopOfflineCommands();

    /// <summary>Whether a meeting is recording, so a key press is asked for rather than acted on.</summary>
    public bool MeetingRecording => meetingRecording();

    /// <summary>Whether a coding tour is reading its narration aloud.</summary>
    public bool CodingTourListens => codingTourListens();

    /// <summary>Whether Tour Booth is reading its spoken story aloud.</summary>
    public bool BoothListens => boothListens();

    void Settle()
    {
        // Any property change can clear the request: it goes once the call is inactive or reports
        // the asked state. Asking muted while the call still says unmuted keeps it; once the call
        // says muted, it clears.
        if (requested is { } wanted && (!call.IsActive || call.IsMuted == wanted))
        {
            requested = null;
        }
    }
}

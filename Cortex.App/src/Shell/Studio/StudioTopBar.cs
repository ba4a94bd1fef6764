using Cortex.App.Shared;
using Cortex.Core.WakeWord;

namespace Cortex.App.Shell.Studio;

/// <summary>
/// What the assistant is listening for, in words a person can read and the lamp that
/// goes with them.
/// </summary>
public readonly record struct StudioWakeStatus(string Label, StudioDotTone Tone)
{
    /// <summary>
    /// The wake phase and preference, in the words the top bar shows.
    /// </summary>
    /// <remarks>
    /// The provider and credential words are words of fact, and the two microphone ones
    /// say what actually failed. Settings is the place to change it.
    ///
    /// "Needs setup" is not "is starting": nothing here starts, so a build without the
    /// label can never stall in front of it.
    /// </remarks>
    public static StudioWakeStatus For(WakePhase phase, bool enabled, string phrase)
    {
        // Every label is one of the wake formats with the phrase put in: with the phrase
        // "Computer", WakeWordOff reads "Computer is off".
        string Line(string format) => string.Format(
            System.Globalization.CultureInfo.InvariantCulture, format, phrase);

        // The switch is checked before the phase, so "off" wins over any phase. A microphone
        // failure while the switch is off still reads "is off" with a quiet lamp.
        if (!enabled)
        {
            return new StudioWakeStatus(Line(StudioText.WakeWordOff), StudioDotTone.Quiet);
        }

        // Hearing gives the same words and lamp as Listening, so the row looks the same in both
        // phases.
        return phase switch
        {
            WakePhase.Listening or WakePhase.Hearing =>
                new StudioWakeStatus(Line(StudioText.WakeWordOn), StudioDotTone.Positive),
            WakePhase.NeedsSetup =>
                new StudioWakeStatus(Line(StudioText.WakeWordNeedsSetup), StudioDotTone.Attention),
            WakePhase.MicUnavailable =>
                new StudioWakeStatus(Line(StudioText.WakeWordCantOpenMic), StudioDotTone.Attention),
            WakePhase.AudioStalled =>
                new StudioWakeStatus(Line(StudioText.WakeWordCantHearMic), StudioDotTone.Attention),
            WakePhase.Unavailable =>
                new StudioWakeStatus(Line(StudioText.WakeWordUnavailable), StudioDotTone.Attention),
            // Any other phase: the preference is on but nothing is listening yet, so the
            // words say the switch and the lamp stays quiet.
            _ => new StudioWakeStatus(Line(StudioText.WakeWordOn), StudioDotTone.Quiet),
        };
    }
}

/// <summary>
/// The window's top bar: the search field, the talk orb, and where the assistant is at
/// with listening for its name.
/// </summary>
public sealed class StudioTopBarViewModel : ObservableObject
{
    /// <summary>
    /// This stays null until the first Reflect. Until then the row is hidden, the label is empty
    /// and the lamp is quiet.
    /// </summary>
    private StudioWakeStatus? wake;
    private bool isLocked;

    /// <param name="talk">Begin a voice turn. The shell lifts the island, so talking here is
    /// the same as talking to the island.</param>
    /// <param name="openWakeSettings">Take a person to the place that turns this on and off,
    /// so "is on" is something they can act on rather than a dead label. It changes nothing
    /// itself.</param>
    public StudioTopBarViewModel(Action talk, Action openWakeSettings)
    {
        TalkCommand = new(talk);
        OpenWakeSettingsCommand = new(openWakeSettings);
    }

    /// <summary>
    /// The orb's press. One command shared by the button and the model's, so what a press
    /// does cannot drift apart between them.
    /// </summary>
    public RelayCommand TalkCommand { get; }

    /// <summary>
    /// The wake row's press, the same single command the button and the model read, so the
    /// place a person is taken cannot drift between them. It navigates and nothing else: no
    /// mic capture, no voice session, no service start.
    /// </summary>
    public RelayCommand OpenWakeSettingsCommand { get; }

    /// <summary>The orb's "Talk to the assistant", shown and spoken the same.</summary>
    public string TalkTitle => StudioText.TalkToCortex;

    /// <summary>The wake row's tooltip.</summary>
    public string WakeHint => StudioText.WakeWordSettingsHint;

    /// <summary>
    /// True in the locked launcher.
    /// </summary>
    /// <remarks>
    /// The launcher frames the top bar and names no screen behind it; the row says what
    /// the assistant is listening for, and the orb begins a turn whose history and output
    /// cannot be returned to. The row collapses entirely rather than appearing dead.
    /// </remarks>
    public bool IsLocked
    {
        get => isLocked;
        set
        {
            // Set returns false when the value is unchanged, and returning here skips raising the
            // three derived properties.
            if (!Set(ref isLocked, value))
            {
                return;
            }

            // The derived properties have no setters, so bindings only learn of a change through
            // these raises. ShowsBar depends on both of the others, so it is raised as well.
            Raise(nameof(ShowsWake));
            Raise(nameof(ShowsTalk));
            Raise(nameof(ShowsBar));
        }
    }

    /// <summary>True when the wake status exists and the workspace is open.</summary>
    public bool ShowsWake => wake is not null && !isLocked;

    public bool ShowsTalk => !isLocked;

    /// <summary>Whether the row is framed at all in the current context.</summary>
    public bool ShowsBar => ShowsWake || ShowsTalk;

    /// <summary>The status row's words. Empty only before the first assembly, after which it always says something true.</summary>
    public string WakeLabel => wake?.Label ?? string.Empty;

    /// <summary>The lamp's tone.</summary>
    public StudioDotTone WakeTone => wake?.Tone ?? StudioDotTone.Quiet;

    /// <summary>
    /// Re-reads the status from the settings model. Nothing is invented: the phase, the
    /// switch, and the phrase it is called.
    /// </summary>
    public void Reflect(WakePhase phase, bool enabled, string phrase)
    {
        StudioWakeStatus next = StudioWakeStatus.For(phase, enabled, phrase);
        // The record struct compares by label and tone. A move from Listening to Hearing produces
        // an equal status, so nothing is raised.
        if (wake == next)
        {
            return;
        }

        wake = next;
        // The first Reflect moves wake off null, which can change ShowsWake and ShowsBar.
        // ShowsTalk does not read wake, so it is not raised.
        Raise(nameof(ShowsWake));
        Raise(nameof(ShowsBar));
        Raise(nameof(WakeLabel));
        Raise(nameof(WakeTone));
    }
}

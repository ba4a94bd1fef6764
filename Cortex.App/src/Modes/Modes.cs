using Cortex.Core.CallKey;
using Cortex.Core.Desktop;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.WakeWord;

namespace Cortex.App.Modes;

/// <summary>
/// What the Modes page is asking of Cortex — every fact it reads, and the user's word
/// for each, gathered once where the page is built.
/// </summary>
/// <param name="TranslateOn">The call is carrying on into another language.</param>
/// <param name="Meeting">The lifecycle of today's meeting.</param>
/// <param name="DesktopControlOn">Cortex is letting an assistant drive the Mac.</param>
/// <param name="CodingAgentConnected">A coding connection is open and running.</param>
/// <param name="TalkKey">The call key's name, while its switch is on.</param>
/// <param name="DictateKey">The dictation key's name, while its switch is on.</param>
/// <param name="DesktopKey">The desktop key's name, while its switch is on.</param>
/// <param name="WakeWordOn">Saying the name has been asked for.</param>
/// <param name="TranslateInto">The language the other side of a translated call speaks; "es" unless set.</param>
/// <param name="WorkOffline">Work is meant to stay on this computer.</param>
/// <param name="CodingOffline">The coding assistant is meant to stay on this computer.</param>
/// <param name="OfflineModelReady">The voice model is on disk.</param>
public sealed record ModesEnvironment(
    bool TranslateOn,
    MeetingEntry Meeting,
    bool DesktopControlOn,
    bool CodingAgentConnected,
    string? TalkKey = null,
    string? DictateKey = null,
    string? DesktopKey = null,
    bool WakeWordOn = false,
    string TranslateInto = "es",
    bool WorkOffline = false,
    bool CodingOffline = false,
    bool OfflineModelReady = false)
{
    /// <summary>
    /// Everything off, for a page that has nothing to read yet, so callers never coalesce a null away.
    /// </summary>
    public static readonly ModesEnvironment None = new(false, default, false, false);

    /// <summary>
    /// Assembled from the device's stored keys — each key's name only while its switch is on.
    /// </summary>
    public static ModesEnvironment Read(
        bool translateOn, MeetingEntry meeting, bool desktopControlOn, bool codingAgentConnected, IKeyValueStore keys)
        => new(
            translateOn, meeting, desktopControlOn, codingAgentConnected,
            On(keys, "cortex_call_key_enabled") ? KeyName(keys, "cortex_call_key", "Right Ctrl") : null,
            On(keys, "cortex_dictation_key_enabled") ? KeyName(keys, "cortex_dictation_key", "Right Alt") : null,
            On(keys, "cortex_desktop_mode_key_enabled") ? KeyName(keys, "cortex_desktop_mode_key", "Right Shift") : null,
            keys is not null && WakePolicy.IsEnabled(keys.GetString("wake_word_enabled")),
            TranslateLanguagePair.Parse(keys?.GetString("cortex_translate_languages")) is { IsDetecting: false } pair ? pair.Theirs : "es",
            WorkOffline: false, CodingOffline: false, OfflineModelReady: false);

    /// <summary>
    /// A key counts as switched on unless its stored value is exactly "false". The != comparison is
    /// ordinal and case-sensitive, so "False", an empty string, or a null from the store all read
    /// as on. That means a device that never saved the switch shows the key. A null store reads as
    /// off, so Read yields no key names at all without one.
    /// </summary>
    private static bool On(IKeyValueStore? keys, string key) => keys is not null && keys.GetString(key) != "false";

    /// <summary>
    /// Read calls this only after On has passed, and On passes only for a non-null store, so the
    /// null-conditional here never fires from Read. The fallback applies whenever BoundKey.Parse
    /// gives null or a label of null. So a key whose switch is on always has a name to show. For
    /// example, a call key whose stored value parses to nothing shows as "Right Ctrl", the
    /// dictation key as "Right Alt", and the desktop key as "Right Shift".
    /// </summary>
    private static string KeyName(IKeyValueStore? keys, string stored, string fallback)
        => BoundKey.Parse(keys?.GetString(stored))?.Label ?? fallback;

    /// <summary>The connection's own display names — may be empty.</summary>
    public IReadOnlyList<string> CodingAgentNames { get; init; } = [];

    /// <summary>Both work and coding are meant to stay on this computer.</summary>
    public bool CodesHere => WorkOffline && CodingOffline;

    /// <summary>Coding stays on this computer and the voice model is there to carry it.</summary>
    public bool CodesOffline => CodesHere && OfflineModelReady;

    /// <summary>Offline, but there is nowhere on the device to carry it — first-run territory.</summary>
    public bool CodingNeedsModel => CodesHere && !OfflineModelReady;
}

/// <summary>What a live call is doing, as the Modes page reads it.</summary>
public sealed record ModesCall(bool Active, CortexMode? Main, bool Dictating, bool Recording)
{
    /// <summary>No call, nothing running.</summary>
    public static readonly ModesCall Idle = new(false, null, false, false);

    /// <summary>Whether the given mode is the one running now.</summary>
    public bool IsOn(CortexMode mode) => mode switch
    {
        CortexMode.Talk => Active && Main is null,
        CortexMode.Dictate => Dictating,
        CortexMode.Meeting => Recording,
        _ => Main == mode,
    };
}

/// <summary>
/// One mode, as the page shows it: its name, its line, and the gesture, in the user's words,
/// it answers to.
/// </summary>
public sealed record ModeInfo(CortexMode Mode, string Name, string Line, string VoiceHint, string? Key, string Glyph, string Phrase)
{
    /// <summary>What you'd summon it by — its voice hint, and its key when it has one.</summary>
    public string Hint => Key is { Length: > 0 } key ? $"{VoiceHint} · {key}" : VoiceHint;
}

/// <summary>The mode in one state: the fact the page shows, and the thing that should change it.</summary>
public sealed record ModeRow(ModeInfo Info, ModeState State, ModeSetup Setup)
{
    /// <summary>What it does, whether or not it is ready to.</summary>
    public CortexMode Mode => Info.Mode;

    /// <summary>The state, in words the user can read.</summary>
    public string StateText => ModesText.State(State);

    /// <summary>
    /// The state to show beside the mode's own name. Null is a mode at rest.
    /// </summary>
    public string? PageStateText => State is ModeState.Waiting ? null : StateText;

    /// <summary>What readies it, worded here and not in the page.</summary>
    public string SetupText => ModesText.Setup(Setup);

    /// <summary>
    /// Whether tapping the row does something. A mode that cannot run offline yet
    /// cannot be picked at all.
    /// </summary>
    public bool CanBePicked => State is not ModeState.NotOfflineYet;

    /// <summary>
    /// The line the Modes menu shows: what readies the mode while it needs setup, its state
    /// while it cannot run offline yet, and its hint otherwise.
    /// </summary>
    public string MenuHint => State switch
    {
        ModeState.NeedsSetup => SetupText,
        ModeState.NotOfflineYet => StateText,
        _ => Info.Hint,
    };
}

using System.Collections.Generic;
using Cortex.Wire.Voice;

namespace Cortex.App.Modes;

/// <summary>
/// What each of Cortex's modes is, how it starts, and what getting it ready means:
/// a mode's name, which voice phrase reads it out, and whether it is right to start
/// right now.
/// </summary>
public static class CortexModes
{
    /// <summary>
    /// The order the tiles are shown in, and the order the assistant lists them in.
    /// "Coding mode" sits between Desktop mode and Meeting.
    /// </summary>
    public static readonly IReadOnlyList<CortexMode> Order =
    [
        CortexMode.Talk,
        CortexMode.Translate,
        CortexMode.Dictate,
        CortexMode.Desktop,
        CortexMode.Coding,
        CortexMode.Meeting,
    ];

    /// <summary>
    /// The modes that cannot start while working offline.
    /// Translation, Desktop control and coding tasks have no offline path yet.
    /// </summary>
    public static readonly IReadOnlyList<CortexMode> NotTriedOffline =
    [
        CortexMode.Translate,
        CortexMode.Desktop,
        CortexMode.Coding,
    ];

    /// <summary>What a mode is called, what it does, and shortcuts.</summary>
    public static ModeInfo Info(CortexMode mode, ModesEnvironment env) => mode switch
    {
        CortexMode.Talk => new ModeInfo(
            mode, ModesText.TalkName, ModesText.TalkLine, ModesText.TalkVoice,
            env.TalkKey, "\uE720", env.WakeWordOn ? ModesText.TalkPhrase : null),
        CortexMode.Translate => new ModeInfo(
            mode, ModesText.TranslateName, ModesText.TranslateLine,
            ModesText.TranslateVoice(env.TranslateInto),
            Key: null, "\uE8C1",
            ModesText.TranslatePhrase(env.TranslateInto)),
        CortexMode.Dictate => new ModeInfo(
            mode, ModesText.DictateName, ModesText.DictateLine, ModesText.DictateVoice,
            env.DictateKey, "\uE765", ModesText.DictatePhrase),
        CortexMode.Desktop => new ModeInfo(
            mode, ModesText.DesktopName, ModesText.DesktopLine, ModesText.DesktopVoice,
            env.DesktopKey, "\uE7F4", ModesText.DesktopPhrase),
        CortexMode.Coding => new ModeInfo(
            mode, ModesText.CodingName,
            env.CodesHere ? ModesText.CodingOfflineLine : ModesText.CodingLineFor(env.CodingAgentNames),
            ModesText.CodingVoice,
            Key: null, "\uE943", ModesText.CodingPhrase),
        _ => new ModeInfo(
            mode, ModesText.MeetingName, ModesText.MeetingLine, ModesText.MeetingVoice,
            Key: null, "\uE7C8", ModesText.MeetingPhrase),
    };

    /// <summary>
    /// The mode a finished translation session leads into, by what it was told to
    /// do. Anything else goes back to talking.
    /// </summary>
    public static CortexMode ForTranslationExit(TranslationExitTarget to) => to switch
    {
        TranslationExitTarget.Dictation => CortexMode.Dictate,
        TranslationExitTarget.ComputerControl => CortexMode.Desktop,
        TranslationExitTarget.Coding => CortexMode.Coding,
        TranslationExitTarget.Meeting => CortexMode.Meeting,
        _ => CortexMode.Talk,
    };

    /// <summary>
    /// Whether a mode is offered on this computer at all. Translation is hidden
    /// until it is switched on in Settings; Meeting is offered only where the
    /// computer can run one; the rest are always on offer.
    /// </summary>
    public static bool Offered(CortexMode mode, ModesEnvironment env) => mode switch
    {
        CortexMode.Translate => env.TranslateOn,
        CortexMode.Meeting => env.Meeting != MeetingOffer.None,
        _ => true,
    };

    /// <summary>
    /// Which setting a mode's readiness is about - the first one not done.
    /// </summary>
    public static ModeSetup SetupFor(CortexMode mode, ModesEnvironment env) => mode switch
    {
        // Dictation and Desktop mode both need control of the computer.
        CortexMode.Dictate or CortexMode.Desktop when !env.DesktopControlOn => ModeSetup.DesktopControl,
        // A coding task needs the offline model when it is required, otherwise an agent
        // unless it can code offline.
        CortexMode.Coding when env.CodingNeedsModel => ModeSetup.OfflineModel,
        CortexMode.Coding when !env.CodingAgentConnected && !env.CodesOffline => ModeSetup.CodingAgent,
        _ => ModeSetup.None,
    };

    /// <summary>
    /// Where a mode stands right now.
    /// </summary>
    public static ModeState StateOf(CortexMode mode, ModesEnvironment env, ModesCall call)
    {
        // A running mode reads On before any other check, so a tile never shows a mode that is
        // already running as offline-blocked or as needing setup.
        if (call.IsOn(mode))
        {
            return ModeState.On;
        }
        // Working offline: a mode with no offline path cannot start, except Coding
        // when it runs on this computer.
        if (env.WorkOffline && NotTriedOffline.Contains(mode) && !(mode == CortexMode.Coding && env.CodesHere))
        {
            // The offline block ranks above setup. Working offline, Translate reads "Not available
            // offline yet" even when its setup is also missing. CallMenu drops only NeedsSetup
            // rows, so these rows stay in the call menu.
            return ModeState.NotOfflineYet;
        }
        // SetupFor returns only the first unmet need. A Coding mode with CodingNeedsModel set and
        // no agent connected reports OfflineModel. Once the model is in place, it reports
        // CodingAgent.
        return SetupFor(mode, env) != ModeSetup.None ? ModeState.NeedsSetup : ModeState.Ready;
    }

    /// <summary>
    /// The tiles, in order, with their states and what each needs.
    /// </summary>
    public static IReadOnlyList<ModeRow> Rows(ModesEnvironment env, ModesCall call) =>
        [.. Order
            .Where(mode => Offered(mode, env))
            .Select(mode => new ModeRow(Info(mode, env), StateOf(mode, env, call), SetupFor(mode, env)))];

    /// <summary>
    /// The switch-without-looking menu: the modes on offer whose setup is done.
    /// </summary>
    public static IReadOnlyList<ModeRow> CallMenu(ModesEnvironment env, ModesCall call) =>
        [.. Rows(env, call).Where(row => row.State != ModeState.NeedsSetup)];
}

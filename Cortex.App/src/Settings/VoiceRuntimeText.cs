/*
 * Holds the words shown for the voice runtime, both fixed strings and small formatters that turn
 * store values (problems, health verdicts, start triggers, failures) into sentences;
 * VoiceRuntimeViewModel decides which one applies and these members only format. Each switch ends
 * in a catch-all arm, so an unlisted value gets a general sentence instead of throwing.
 */
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Voice;

namespace Cortex.App.Settings;

/// <remarks>
/// One set of words for Advanced's row and the page's own card.
/// </remarks>
public static class VoiceRuntimeText
{
    public const string Name = "Voice runtime";
    public const string Folder = "Voice runtime folder";
    public const string NoneFound = "None found";
    public const string Choose = "Choose…";
    public const string Restart = "Restart";
    public const string Stop = "Stop";
    public const string UseThatOne = "Use that one instead";

    // -- What is said about its folder, and why it will not do.

    public const string NoFolder = "Not set up";
    public const string NotTheRuntime = "Not set up: that folder isn't the voice runtime";
    public const string NotSetUp = "Not set up yet: run localvoice setup in its folder";
    public const string NotConfigured = "Not set up yet: run localvoice configure in its folder";
    public const string NoModels = "Needs its models: run scripts\\fetch-models.py in its folder";
    /// <summary>
    /// Shown both for a slow health verdict and while models load, for either source.
    /// </summary>
    public const string LoadingModels = "Starting · loading its models";
    /// <summary>
    /// SpeechServerDown and NotAnswering are picked by the store's failure after a finished start;
    /// any other failure uses a shared could-not-start line.
    /// </summary>
    public const string SpeechServerDown = "Couldn't start: the speech server isn't answering";
    public const string NotAnswering = "Couldn't start: it started, but nothing answers it";

    // -- For the call's own page.

    public const string CallStart = "Start the voice runtime";
    public const string CallSetUp = "Set up the voice runtime";
    public const string CallStarting = "Starting it now…";
    public const string CallAgain = "Call again";

    public static string Yours(string address) => $"Using your voice runtime at {address}";

    public static string YoursNotAnswering(string address) =>
        $"Your voice runtime at {address} isn't answering. Start it where you run it";

    /// <summary>
    /// Only Elsewhere and Busy have their own sentence; Uncertain, which the view model also sends
    /// here, gets the catch-all line.
    /// </summary>
    public static string NotWorking(LocalAgentVerdict verdict) => verdict switch
    {
        LocalAgentVerdict.Elsewhere => "Couldn't start: it's running without its conversations",
        LocalAgentVerdict.Busy => "Couldn't start: its voice is missing",
        _ => "Couldn't start: something else answers where it should",
    };

    /// <summary>
    /// The since text gets a period appended, so a caller's since must not end in one; with since
    /// from the view model's Since this reads like "Running at X. Restarted by you, &lt;ago&gt;."
    /// </summary>
    public static string Running(string address, string? since) =>
        since is null ? $"Running at {address}." : $"Running at {address}. {since}.";

    public static string StoppedByYou(string ago) => $"Stopped by you, {ago}.";

    public static string PortTakenAt(string address) =>
        $"Another program is using {address}, so the assistant's voice runtime can't start.";

    /// <summary>
    /// Without a message the sentence ends in a period; with one, the message is appended after a
    /// colon as is, with no period added.
    /// </summary>
    public static string Failed(string? said) =>
        said is null ? "The voice runtime didn't start." : $"The voice runtime didn't start: {said}";

    /// <summary>
    /// Incomplete is the case that asks for models; None and any unlisted problem fall to NoFolder,
    /// though the view model calls this only when the problem is not None.
    /// </summary>
    public static string Problem(VoiceRuntimeProblem problem) => problem switch
    {
        VoiceRuntimeProblem.NotTheRuntime => NotTheRuntime,
        VoiceRuntimeProblem.NotSetUp => NotSetUp,
        VoiceRuntimeProblem.NotConfigured => NotConfigured,
        VoiceRuntimeProblem.Incomplete => NoModels,
        _ => NoFolder,
    };

    /// <summary>
    /// Manual, which the card's own Start button passes, has no arm and reads as the catch-all
    /// "Started by you".
    /// </summary>
    public static string Why(VoiceRuntimeTrigger why) => why switch
    {
        VoiceRuntimeTrigger.AppStart => "Started when the assistant opened",
        VoiceRuntimeTrigger.Preference => "Started when Work offline turned on",
        VoiceRuntimeTrigger.Resume => "Restarted after the PC woke",
        VoiceRuntimeTrigger.Nothing => "Started when nothing answered",
        VoiceRuntimeTrigger.SpeechServer => "Started once the speech server answered",
        VoiceRuntimeTrigger.Restart => "Restarted by you",
        _ => "Started by you",
    };
}

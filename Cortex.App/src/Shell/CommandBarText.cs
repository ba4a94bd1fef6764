using Cortex.Core.Sessions.Dictation;

namespace Cortex.App.Shell;

/// <summary>The command bar's words for its dictation.</summary>
public static class CommandBarText
{
    public const string Connecting = "Connecting…";
    public const string Listening = "Listening…";
    public const string Failed = "Dictation stopped";
    public const string Close = "Close";

    /// <summary>
    /// The status line under the bar for a dictation in <paramref name="state"/>: empty at idle, and for
    /// a failure its reason when <paramref name="withReason"/> (else a plain line).
    /// </summary>
    public static string Status(DictationState state, bool withReason) => state.Phase switch
    {
        DictationPhase.Connecting => Connecting,
        DictationPhase.Listening => Listening,
        DictationPhase.Failed => withReason && !string.IsNullOrWhiteSpace(state.ErrorMessage) ? state.ErrorMessage : Failed,
        _ => "",
    };
}

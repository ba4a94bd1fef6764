/*
 * Writes a log line through the given callback each time a translation session's phase changes,
 * adding the error message when the state carries one.
 */
namespace Cortex.Core.Sessions.Translate;

/// <summary>Logs a translation's phase changes and failures, tagged with its path ("server", "offline").</summary>
public static class TranslateLog
{
    public static void Attach(ITranslateSession session, Action<string> log, string path)
    {
        // Starts from the current phase, so attaching never logs the phase the session already
        // stands in.
        var last = session.State.Phase;
        session.Changed += state =>
        {
            // New states that keep the same phase write nothing.
            if (state.Phase == last) return;
            last = state.Phase;
            log(state.ErrorMessage is null
                ? $"[translate] path={path} phase={state.Phase.ToString().ToLowerInvariant()}"
                : $"[translate] path={path} phase={state.Phase.ToString().ToLowerInvariant()} error={state.ErrorMessage}");
        };
    }
}

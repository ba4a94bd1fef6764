namespace Cortex.Core.Appearance.Status;

/// <summary>The status line's own words, shared by every surface that shows what the assistant is doing.</summary>
public static class StatusWords
{
    /// <summary>The line while dictation types into an app: "Dictating into Slack".</summary>
    public static string DictatingInto(string app) => "Dictating into " + app;
}

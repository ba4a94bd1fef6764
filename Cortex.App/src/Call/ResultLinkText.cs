using Cortex.Core.Voice;

namespace Cortex.App.Call;

/// <summary>
/// The words around a result's browser link.
/// </summary>
public static class ResultLinkText
{
    /// <summary>
    /// The hint under every row that has one. The widget says the same sentence, so the window
    /// and the widget agree about what the call does with a link.
    /// </summary>
    public const string OpenHint = "Opens it in your browser. The call keeps going.";

    public const string CopyLink = "Copy link";

    /// <summary>
    /// What is read for a link: the label, then the detail when there is one.
    /// </summary>
    public static string Spoken(ResultLinkRef link) => link.Detail is { } detail
        ? $"{link.Label}, {detail}"
        : link.Label;
}

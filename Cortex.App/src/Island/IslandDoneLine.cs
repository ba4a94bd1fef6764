namespace Cortex.App.Island;

/// <summary>A line the island shows once something is done: its mark, its text, an optional brand and
///   what it can reopen for editing.</summary>
public sealed record IslandDoneLine(IslandDoneMark Mark, string Text, string? Brand = null, IslandCardEditing? Editing = null)
{
    /// <summary>The line once the assistant has looked at the screen.</summary>
    public static IslandDoneLine Looked { get; } = new(IslandDoneMark.None, IslandCardText.Looked);

    /// <summary>How long a done line stays on screen.</summary>
    public static readonly TimeSpan Shown = TimeSpan.FromSeconds(4);

    /// <summary>The longest text the pill holds on one line.</summary>
    public const int PillChars = 40;

    /// <summary>Whether the text is longer than the pill holds, so the panel folds away to give it the width.</summary>
    public bool Folds => Text.Length > PillChars;

    /// <summary>The line once an app the call asked for is connected: "Slack connected".</summary>
    public static IslandDoneLine Connected(IslandConnectRequest request) => new(IslandDoneMark.None, IslandConnectText.Connected(request.Label));
}

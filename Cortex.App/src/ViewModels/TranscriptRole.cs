namespace Cortex.App.ViewModels;

/// <summary>Who a transcript line belongs to.</summary>
public enum TranscriptRole
{
    User,
    Agent,

    /// <summary>The same as <see cref="Agent"/>: the call adapter and the screens name it so.</summary>
    Assistant = Agent,
}

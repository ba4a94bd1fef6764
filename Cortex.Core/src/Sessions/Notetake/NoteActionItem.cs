namespace Cortex.Core.Sessions.Notetake;

/// <summary>One action item the notes drew from the meeting, in the order the notes list it.</summary>
public sealed record NoteActionItem(string Id, string Content, int Order);

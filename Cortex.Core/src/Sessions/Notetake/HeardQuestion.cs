namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// A question to the assistant heard in the meeting's audio. Each new question carries a new
/// serial, so a repeat of the same words still counts as asked again.
/// </summary>
public sealed record HeardQuestion(int Serial, string Text);

namespace Cortex.Core.Voice;

/// <summary>Dictation input from the agent for the capture: its id, the operation ("insert", "replace", "stop", ...) and the text.</summary>
public sealed record DictationInput(string Id, string Op, string Text);

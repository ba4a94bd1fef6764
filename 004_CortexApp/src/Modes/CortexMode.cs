namespace Cortex.App.Modes;

/// <summary>One of the assistant's modes.</summary>
public enum CortexMode
{
    Talk,
    Translate,
    Dictate,
    Desktop,
    Coding,
    Meeting,
    Off,
    Voice,
    Chat,
    Command,
    Code,
    Dictation,
    Save,
}

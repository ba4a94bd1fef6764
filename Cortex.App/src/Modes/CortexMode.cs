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
    Dictation,
    Save,

    /// <summary>Desktop, as the offline screens name its command surface.</summary>
    Command = Desktop,

    /// <summary>Coding, as the offline screens name it.</summary>
    Code = Coding,
}

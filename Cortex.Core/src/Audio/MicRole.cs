namespace Cortex.Core.Audio;

/// <summary>Who holds the microphone: a call, dictation, a meeting, note taking, a translation, or the wake word's commands.</summary>
public enum MicRole
{
    Call,
    Dictation,
    Meeting,
    Notetake,
    Translate,
    WakeCommands,
}

namespace Cortex.Wire.Voice;

/// <summary>What a translation session was told to go on to when it ends.</summary>
public enum TranslationExitTarget
{
    Dictation,
    ComputerControl,
    Coding,
    Meeting,
}

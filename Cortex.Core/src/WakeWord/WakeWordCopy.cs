namespace Cortex.Core.WakeWord;

/// <summary>The words every platform uses to explain the wake word.</summary>
public static class WakeWordCopy
{
    /// <summary>The wake word's hint, naming the phrase.</summary>
    public static string Hint(string phrase) =>
        $"Say “{phrase}” to start a call without touching the keyboard. The microphone stays on while this is on, and nothing leaves this computer until it hears “{phrase}”.";
}

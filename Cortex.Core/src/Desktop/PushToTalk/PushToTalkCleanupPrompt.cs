namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>Cleanup's instructions, and the prompt that loads them into a model's cache ahead of a keypress.</summary>
public static class PushToTalkCleanupPrompt
{
    /// <summary>What the model is told to do with the words heard.</summary>
    public const string Instructions =
        "You tidy dictated text. Fix punctuation and capitals, drop filler words and false starts, "
        + "keep the speaker's words and meaning, and answer with the tidied text alone.";

    /// <summary>The instructions in the chat template of <paramref name="modelId"/>'s family, up to where the
    /// heard words go: Phi's for a Phi model, ChatML (Qwen's) for any other or none.</summary>
    public static string Prime(string? modelId) =>
        modelId?.Contains("phi", StringComparison.OrdinalIgnoreCase) == true
            ? $"<|system|>\n{Instructions}<|end|>\n<|user|>\n"
            : $"<|im_start|>system\n{Instructions}<|im_end|>\n<|im_start|>user\n";
}

namespace Cortex.Core.Sessions.Dictation;

/// <summary>What the local model is told when it writes down speech heard on this PC.</summary>
public static class LocalDictationModel
{
    /// <summary>How spoken words are written: as said, punctuated, without the fillers and false starts of speech.</summary>
    public const string SpokenPrompt =
        "Write the words exactly as they were spoken, with punctuation and capitals, leaving out fillers such as \"um\" and \"uh\". " +
        "Answer with the words only; answer with nothing when no words were spoken.";
}

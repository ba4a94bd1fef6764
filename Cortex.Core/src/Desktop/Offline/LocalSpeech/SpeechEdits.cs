namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The words speech heard on this PC is to be written with, whatever it sounded like.</summary>
public static class SpeechEdits
{
    /// <summary>The names meeting notes spell as given: the assistant's own, and the words it is called by.</summary>
    public static IReadOnlyList<string> NoteNames() => ["Cortex", "Hey Cortex"];
}

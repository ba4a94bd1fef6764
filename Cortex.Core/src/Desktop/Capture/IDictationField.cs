namespace Cortex.Core.Desktop.Capture;

/// <summary>The text field in front that dictated words are written into.</summary>
public interface IDictationField
{
    /// <summary>The program whose field would be written into; null when there is none to write to.</summary>
    string? Target();

    /// <summary>Writes <paramref name="text"/> at the caret; false when nothing was written.</summary>
    Task<bool> WriteAsync(string text, CancellationToken ct);
}

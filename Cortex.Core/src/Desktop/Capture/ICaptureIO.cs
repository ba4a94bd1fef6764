namespace Cortex.Core.Desktop.Capture;

/// <summary>The keys dictation's capture presses: text typed at the caret, and characters taken back.</summary>
public interface ICaptureIO
{
    /// <summary>Types <paramref name="text"/> where the caret is; false when the desktop took none of it.</summary>
    Task<bool> TypeAsync(string text, CancellationToken ct);

    /// <summary>Takes back the last <paramref name="characters"/> characters typed; false when the desktop took none of it.</summary>
    Task<bool> EraseAsync(int characters, CancellationToken ct);
}

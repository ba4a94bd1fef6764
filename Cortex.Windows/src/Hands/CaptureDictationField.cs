using Cortex.Core.Desktop.Capture;

namespace Cortex.Windows.Hands;

/// <summary>
/// The text field in front, for words dictated without a call: written into as key presses, never
/// when one of Cortex's own windows is in front.
/// </summary>
public sealed class CaptureDictationField(UiaHands hands, Func<string, bool> isCortex) : IDictationField
{
    public string? Target() =>
        hands.FrontApp() is { } app && !isCortex(app) ? app : null;

    public Task<bool> WriteAsync(string text, CancellationToken ct) =>
        Target() is null ? Task.FromResult(false) : hands.TypeAsync(text, ct);
}

using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Hands;

namespace Cortex.Windows.Hands;

/// <summary>
/// Dictation's keys on Windows: text typed at the caret as key presses and taken back with
/// Backspace, never into one of Cortex's own windows.
/// </summary>
public sealed class HandsCaptureIO(
    IHandsFront front,
    IHandsKeyboard keyboard,
    Func<string, bool> isCortex,
    Action<string>? typed,
    Action<string> log) : ICaptureIO
{
    public async Task<bool> TypeAsync(string text, CancellationToken ct)
    {
        if (CortexInFront()) return false;
        var done = await keyboard.TypeAsync(text, ct).ConfigureAwait(false);
        if (done) typed?.Invoke(text);
        else log($"[capture] {text.Length} characters not taken");
        return done;
    }

    public Task<bool> EraseAsync(int characters, CancellationToken ct) =>
        CortexInFront() ? Task.FromResult(false) : Task.Run(() => HandsTyping.Erase(characters), ct);

    private bool CortexInFront() => front.FrontApp() is { } app && isCortex(app);
}

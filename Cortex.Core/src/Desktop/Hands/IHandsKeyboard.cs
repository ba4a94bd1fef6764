namespace Cortex.Core.Desktop.Hands;

/// <summary>Typing into whatever has the keyboard focus.</summary>
public interface IHandsKeyboard
{
    /// <summary>Types <paramref name="text"/> where the caret is; false when the desktop took none of it.</summary>
    Task<bool> TypeAsync(string text, CancellationToken ct);
}

namespace Cortex.Core.Desktop.Hands;

/// <summary>The desktop's clipboard, as text.</summary>
public interface IHandsClipboard
{
    /// <summary>Puts <paramref name="text"/> on the clipboard; false when it could not be set.</summary>
    bool CopyText(string text);
}

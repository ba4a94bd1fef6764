namespace Cortex.App.Shared;

/// <summary>
/// Copies text to the clipboard through the setter the host installs at start-up; with no
/// setter, nothing is copied.
/// </summary>
public static class ClipboardText
{
    /// <summary>The host's clipboard write; false when the clipboard refused the text.</summary>
    public static Func<string, bool>? Setter { get; set; }

    public static bool TrySet(string text) => Setter?.Invoke(text) ?? false;
}

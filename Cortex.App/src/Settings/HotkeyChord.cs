namespace Cortex.App.Settings;

/// <summary>The keyboard shortcut that calls the assistant: a key and the modifiers held with it.</summary>
public sealed record HotkeyChord(string Key, bool Ctrl = false, bool Alt = false, bool Shift = false, bool Win = false)
{
    public static readonly HotkeyChord Default = new("Space", Ctrl: true, Alt: true);

    /// <summary>A chord needs a key and at least one of Ctrl, Alt or Win.</summary>
    public bool IsValid => !string.IsNullOrEmpty(Key) && (Ctrl || Alt || Win);

    /// <summary>"Ctrl+Alt+Space".</summary>
    public string Display => string.Join("+", new[]
    {
        Ctrl ? "Ctrl" : null,
        Alt ? "Alt" : null,
        Shift ? "Shift" : null,
        Win ? "Win" : null,
        Key,
    }.Where(part => !string.IsNullOrEmpty(part)));

    public override string ToString() => Display;
}

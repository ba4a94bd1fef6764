using System.Runtime.InteropServices;
using Cortex.App.Settings;
using Windows.System;

namespace Cortex.Windows.Shell;

/// <summary>
/// A system-wide shortcut registered for one window: Windows posts the window WM_HOTKEY with this
/// id whenever the chord is pressed anywhere, and the window's hook hands it to
/// <see cref="TryHandleMessage"/>, which raises <see cref="Pressed"/>.
/// </summary>
public sealed class GlobalHotkey(nint window, int id) : IDisposable
{
    private const int WmHotkey = 0x0312;
    private const int HotkeyAlreadyRegistered = 1409;
    private const uint ModAlt = 0x1, ModControl = 0x2, ModShift = 0x4, ModWin = 0x8, ModNoRepeat = 0x4000;

    /// <summary>Raised on the window's thread when the chord is pressed.</summary>
    public event Action? Pressed;

    /// <summary>The chord in force, or null when none is.</summary>
    public HotkeyChord? Registered { get; private set; }

    /// <summary>The Win32 error of the last refused registration (0 for a key Windows has no code for).</summary>
    public int LastError { get; private set; }

    /// <summary>True when the last refusal was because another app holds the chord.</summary>
    public bool IsTakenByAnotherApp => LastError == HotkeyAlreadyRegistered;

    /// <summary>Lets go of any chord in force and registers <paramref name="chord"/>; false when Windows refused it.</summary>
    public bool Register(HotkeyChord chord)
    {
        Unregister();
        if (!Enum.TryParse<VirtualKey>(chord.Key, ignoreCase: true, out var key) || key == VirtualKey.None)
        {
            LastError = 0;
            return false;
        }
        var modifiers = ModNoRepeat | (chord.Ctrl ? ModControl : 0) | (chord.Alt ? ModAlt : 0)
                        | (chord.Shift ? ModShift : 0) | (chord.Win ? ModWin : 0);
        if (!RegisterHotKey(window, id, modifiers, (uint)key))
        {
            LastError = Marshal.GetLastWin32Error();
            return false;
        }
        LastError = 0;
        Registered = chord;
        return true;
    }

    /// <summary>True (and <see cref="Pressed"/> raised) for this hotkey's WM_HOTKEY; false for any other message.</summary>
    public bool TryHandleMessage(int message, nint wParam)
    {
        if (message != WmHotkey || wParam != id) return false;
        Pressed?.Invoke();
        return true;
    }

    public void Dispose() => Unregister();

    private void Unregister()
    {
        if (Registered is null) return;
        UnregisterHotKey(window, id);
        Registered = null;
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool RegisterHotKey(nint window, int id, uint modifiers, uint key);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnregisterHotKey(nint window, int id);
}

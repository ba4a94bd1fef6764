using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Cortex.App.Island;

/// <summary>
/// Raises <see cref="Triggered"/> when something may have moved the window the docked orb rests by: a
/// desktop switch, a window's move or resize ending, a mouse button coming up. Start it on a thread
/// that pumps messages: Windows delivers the events there.
/// </summary>
public sealed class DockedOrbWindowWatch : IDisposable
{
    const uint EventSystemMoveSizeEnd = 0x000B;
    const uint EventSystemDesktopSwitch = 0x0020;
    const uint WinEventOutOfContext = 0x0000;
    const int LowLevelMouse = 14;
    const nint LeftButtonUp = 0x0202;
    const nint RightButtonUp = 0x0205;

    // Kept in fields so the collector never frees the callbacks Windows holds.
    WinEventProc? _events;
    MouseProc? _mouse;
    nint _moveSize, _desktop, _mouseHook;

    /// <summary>A trigger was seen.</summary>
    public event Action<DockedOrbRoamTrigger>? Triggered;

    /// <summary>The triggers that could not be watched, by log name; empty when all are.</summary>
    public string Missing { get; private set; } = "";

    public void Start()
    {
        if (_events is not null)
            return;
        _events = OnEvent;
        _mouse = OnMouse;
        _moveSize = SetWinEventHook(EventSystemMoveSizeEnd, EventSystemMoveSizeEnd, 0, _events, 0, 0, WinEventOutOfContext);
        _desktop = SetWinEventHook(EventSystemDesktopSwitch, EventSystemDesktopSwitch, 0, _events, 0, 0, WinEventOutOfContext);
        using (var process = Process.GetCurrentProcess())
            _mouseHook = SetWindowsHookEx(LowLevelMouse, _mouse, GetModuleHandle(process.MainModule?.ModuleName), 0);
        var missing = new List<string>();
        if (_moveSize == 0) missing.Add(DockedOrbRoamTrigger.MoveSizeEnd.Name());
        if (_desktop == 0) missing.Add(DockedOrbRoamTrigger.Desktop.Name());
        if (_mouseHook == 0) missing.Add(DockedOrbRoamTrigger.MouseUp.Name());
        Missing = string.Join(", ", missing);
    }

    public void Dispose()
    {
        if (_moveSize != 0) UnhookWinEvent(_moveSize);
        if (_desktop != 0) UnhookWinEvent(_desktop);
        if (_mouseHook != 0) UnhookWindowsHookEx(_mouseHook);
        _moveSize = _desktop = _mouseHook = 0;
        _events = null;
        _mouse = null;
    }

    void OnEvent(nint hook, uint eventType, nint window, int objectId, int childId, uint thread, uint time) =>
        Triggered?.Invoke(eventType == EventSystemDesktopSwitch ? DockedOrbRoamTrigger.Desktop : DockedOrbRoamTrigger.MoveSizeEnd);

    nint OnMouse(int code, nint message, nint data)
    {
        if (code >= 0 && (message == LeftButtonUp || message == RightButtonUp))
            Triggered?.Invoke(DockedOrbRoamTrigger.MouseUp);
        return CallNextHookEx(0, code, message, data);
    }

    delegate void WinEventProc(nint hook, uint eventType, nint window, int objectId, int childId, uint thread, uint time);
    delegate nint MouseProc(int code, nint message, nint data);

    [DllImport("user32.dll")]
    static extern nint SetWinEventHook(uint eventMin, uint eventMax, nint module, WinEventProc proc, uint process, uint thread, uint flags);
    [DllImport("user32.dll")]
    static extern bool UnhookWinEvent(nint hook);
    [DllImport("user32.dll")]
    static extern nint SetWindowsHookEx(int kind, MouseProc proc, nint module, uint thread);
    [DllImport("user32.dll")]
    static extern bool UnhookWindowsHookEx(nint hook);
    [DllImport("user32.dll")]
    static extern nint CallNextHookEx(nint hook, int code, nint message, nint data);
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    static extern nint GetModuleHandle(string? name);
}

using Cortex.Windows.Native;

namespace Cortex.Windows.PhotoBooth;

/// <summary>
/// The keyboard lock of a photo-booth event: while it lasts, the keys that leave the booth (the
/// Windows keys, Alt+Tab, Alt+Esc, Alt+F4, Ctrl+Esc) go nowhere, and the staff chord
/// (Ctrl+Shift+F12) asks for the staff panel. Set on creation; <see cref="IsHooked"/> says
/// whether Windows took the hook.
/// </summary>
public sealed class PhotoBoothKeyLock : IDisposable
{
    private const int Tab = 0x09;
    private const int Escape = 0x1B;
    private const int F4 = 0x73;
    private const int F12 = 0x7B;
    private const int LeftWindows = 0x5B;
    private const int RightWindows = 0x5C;
    private const int Control = 0x11;
    private const int Shift = 0x10;
    private const int Menu = 0x12;

    private readonly Action<string> log;
    private readonly Hooks.HookProc proc;
    private readonly HookThread thread = new("Cortex photo booth keys");
    private nint hook;

    public PhotoBoothKeyLock(Action<string> log)
    {
        this.log = log;
        proc = OnKeyboard;
        var error = thread.Invoke(() =>
        {
            (hook, var refused) = Hooks.Install(Hooks.KeyboardLowLevel, proc);
            return refused;
        });
        if (hook == 0)
        {
            log($"[photo-booth] the keyboard lock was refused (error {error}); the keys stay open");
        }
    }

    /// <summary>The staff chord was pressed (raised on the hook's thread).</summary>
    public event Action? StaffAsked;

    /// <summary>Whether the keys are locked.</summary>
    public bool IsHooked => hook != 0;

    public void Dispose()
    {
        try
        {
            thread.Invoke(() =>
            {
                if (hook != 0)
                {
                    Hooks.UnhookWindowsHookEx(hook);
                    hook = 0;
                }
                return true;
            });
        }
        catch (InvalidOperationException)
        {
        }
        thread.Dispose();
    }

    private nint OnKeyboard(int code, nint wParam, nint lParam)
    {
        if (code < 0)
        {
            return Hooks.CallNextHookEx(hook, code, wParam, lParam);
        }
        var key = System.Runtime.InteropServices.Marshal.PtrToStructure<Hooks.KeyboardEvent>(lParam);
        var vk = (int)key.VirtualKey;
        var down = (int)wParam is Hooks.KeyDown or Hooks.SystemKeyDown;
        var control = Hooks.IsDown(Control);
        var alt = Hooks.IsDown(Menu);
        if (down && vk == F12 && control && Hooks.IsDown(Shift))
        {
            log("[photo-booth] staff chord");
            StaffAsked?.Invoke();
            return 1;
        }
        var leaves = vk is LeftWindows or RightWindows
            || alt && vk is Tab or Escape or F4
            || control && vk == Escape;
        return leaves ? 1 : Hooks.CallNextHookEx(hook, code, wParam, lParam);
    }
}

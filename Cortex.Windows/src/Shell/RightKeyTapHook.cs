using Cortex.Core.CallKey;
using Cortex.Windows.Native;

namespace Cortex.Windows.Shell;

/// <summary>
/// The tap keys over a low-level keyboard hook (and a mouse hook, so that a key held for a click
/// is not a tap): a tap of the call or desktop-mode key, the dictation key going down and up, and
/// while a session is live the Ctrl+Alt+M and Ctrl+Alt+S chords. Events are raised on the hook's
/// own thread. When input goes unseen for a while (Windows drops a hook that answers too slowly)
/// the hooks are set again.
/// </summary>
public sealed class RightKeyTapHook : IDisposable
{
    /// <summary>A press let go within this long is a tap.</summary>
    public static readonly TimeSpan TapWithin = TimeSpan.FromMilliseconds(400);

    /// <summary>Input the system saw but the hook did not, for this long, means the hook was dropped.</summary>
    public static readonly TimeSpan UnseenFor = TimeSpan.FromSeconds(3);

    private const int M = 0x4D;
    private const int S = 0x53;
    private const int Control = 0x11;
    private const int Menu = 0x12;

    /// <summary>An unassigned key code, pressed and let go so that a lone Alt does not open a menu.</summary>
    private const ushort MaskKey = 0xE8;

    private readonly DictationHoldKey? holdKey;
    private readonly Hooks.HookProc keyboardProc;
    private readonly Hooks.HookProc mouseProc;
    private HookThread? thread;
    private nint keyboard;
    private nint mouse;
    private volatile TapKeyBinding binding;
    private int pressed;
    private long pressedAt;
    private string? spoiled;
    private bool dictationDown;
    /// <summary>Whether no other key came while the dictation key was down.</summary>
    private bool dictationAlone;
    private uint lastSeen = (uint)Environment.TickCount;

    /// <param name="holdKey">The dictation key's hold, kept in step with the key; null when nothing holds it.</param>
    /// <param name="binding">Which key each tap job is on.</param>
    public RightKeyTapHook(DictationHoldKey? holdKey, TapKeyBinding binding)
    {
        this.holdKey = holdKey;
        this.binding = binding;
        keyboardProc = OnKeyboard;
        mouseProc = OnMouse;
    }

    /// <summary>The call or desktop-mode key was tapped.</summary>
    public event Action<TapKey>? Tapped;

    /// <summary>The dictation key went down (true) or came up (false), for push-to-talk.</summary>
    public event Action<bool>? HoldChanged;

    /// <summary>The dictation key went down or came up, for the capture gate.</summary>
    public event Action<bool>? DictationKeyMoved;

    public event Action? MicChordPressed;

    public event Action? SoundChordPressed;

    /// <summary>A tap key was let go without being a tap, and why.</summary>
    public event Action<TapKey, string>? Missed;

    /// <summary>The hooks were set again after input went unseen: whether that worked, the error, and how long input was unseen.</summary>
    public event Action<bool, int, long>? Reinstalled;

    /// <summary>Which key each job is on; a change takes effect at the next press.</summary>
    public TapKeyBinding Binding
    {
        get => binding;
        set => binding = value;
    }

    /// <summary>Whether a lone Alt dictation key is kept from opening the window menu.</summary>
    public bool MasksAltMenu { get; set; }

    /// <summary>Whether a session is live, so the mic and sound chords are taken.</summary>
    public bool SessionLive { get; set; }

    /// <summary>The error Windows gave when it refused the keyboard hook.</summary>
    public int LastError { get; private set; }

    /// <summary>Whether the mouse hook is in, so a click spoils a tap.</summary>
    public bool SeesMouse => mouse != 0;

    /// <summary>The error Windows gave when it refused the mouse hook.</summary>
    public int MouseLastError { get; private set; }

    /// <summary>Whether the binding's dictation key is down now.</summary>
    public static bool DictationKeyDown(TapKeyBinding binding) =>
        binding.Dictation.Code != 0 && IsHeld(binding.Dictation.Code);

    /// <summary>Whether the key with this code is down now.</summary>
    public static bool IsHeld(int virtualKey) => Hooks.IsDown(virtualKey);

    /// <summary>Sets the hooks; false when Windows refuses the keyboard hook (see <see cref="LastError"/>).</summary>
    public bool Install()
    {
        thread ??= new HookThread("Cortex tap keys");
        var ok = thread.Invoke(SetHooks);
        if (!ok)
        {
            thread.Dispose();
            thread = null;
            return false;
        }
        thread.Every(TimeSpan.FromSeconds(1), Watch);
        return true;
    }

    /// <summary>Forgets every key held, as after a session switch or a resume.</summary>
    public void Reset()
    {
        pressed = 0;
        spoiled = null;
        dictationDown = false;
        holdKey?.Release();
    }

    public void Dispose()
    {
        if (thread is not { } running)
        {
            return;
        }
        try
        {
            running.Invoke(() =>
            {
                Unhook();
                return true;
            });
        }
        catch (InvalidOperationException)
        {
        }
        running.Dispose();
        thread = null;
    }

    private bool SetHooks()
    {
        var (hook, error) = Hooks.Install(Hooks.KeyboardLowLevel, keyboardProc);
        keyboard = hook;
        LastError = error;
        if (hook == 0)
        {
            return false;
        }
        (mouse, MouseLastError) = Hooks.Install(Hooks.MouseLowLevel, mouseProc);
        lastSeen = (uint)Environment.TickCount;
        return true;
    }

    private void Unhook()
    {
        if (keyboard != 0)
        {
            Hooks.UnhookWindowsHookEx(keyboard);
            keyboard = 0;
        }
        if (mouse != 0)
        {
            Hooks.UnhookWindowsHookEx(mouse);
            mouse = 0;
        }
    }

    /// <summary>
    /// Once a second: when the system saw input the hooks did not for <see cref="UnseenFor"/>, they
    /// are set again. Only with the mouse hook in, since mouse input counts as input too.
    /// </summary>
    private void Watch()
    {
        if (mouse == 0)
        {
            return;
        }
        var silent = Hooks.LastInputTick() - lastSeen;
        if ((int)silent < UnseenFor.TotalMilliseconds)
        {
            return;
        }
        Unhook();
        var ok = SetHooks();
        Reset();
        Reinstalled?.Invoke(ok, ok ? 0 : LastError, silent);
    }

    private nint OnMouse(int code, nint wParam, nint lParam)
    {
        if (code >= 0)
        {
            lastSeen = (uint)Environment.TickCount;
            if (pressed != 0 && (int)wParam is Hooks.LeftButtonDown or Hooks.RightButtonDown
                or Hooks.MiddleButtonDown or Hooks.ExtraButtonDown)
            {
                spoiled ??= "a click came while it was down";
            }
        }
        return Hooks.CallNextHookEx(mouse, code, wParam, lParam);
    }

    private nint OnKeyboard(int code, nint wParam, nint lParam)
    {
        if (code < 0)
        {
            return Hooks.CallNextHookEx(keyboard, code, wParam, lParam);
        }
        lastSeen = (uint)Environment.TickCount;
        var key = System.Runtime.InteropServices.Marshal.PtrToStructure<Hooks.KeyboardEvent>(lParam);
        if ((key.Flags & Hooks.Injected) != 0)
        {
            return Hooks.CallNextHookEx(keyboard, code, wParam, lParam);
        }
        var vk = (int)WindowsKeys.SideOf(key.VirtualKey, key.ScanCode, (key.Flags & Hooks.Extended) != 0);
        var down = (int)wParam is Hooks.KeyDown or Hooks.SystemKeyDown;
        if (down ? KeyDown(vk) : KeyUp(vk))
        {
            // The chord is taken: the app in front does not get it.
            return 1;
        }
        return Hooks.CallNextHookEx(keyboard, code, wParam, lParam);
    }

    /// <summary>A key went down; true when it is a chord that is taken.</summary>
    private bool KeyDown(int vk)
    {
        var keys = binding;
        if (vk == keys.Dictation.Code)
        {
            if (!dictationDown)
            {
                dictationDown = true;
                dictationAlone = true;
                holdKey?.Press();
                DictationKeyMoved?.Invoke(true);
                if (holdKey is not null)
                {
                    HoldChanged?.Invoke(true);
                }
            }
        }
        else if (dictationDown)
        {
            // Another key with the dictation key down (Alt+Tab): the Alt is not alone.
            dictationAlone = false;
        }

        if (pressed == 0 && (vk == keys.Listen.Code || vk == keys.Send.Code))
        {
            pressed = vk;
            pressedAt = Environment.TickCount64;
            spoiled = null;
        }
        else if (pressed != 0 && vk != pressed)
        {
            // The tap key's own repeats change nothing; any other key means it was a chord.
            spoiled ??= "another key came while it was down";
        }

        if (SessionLive && IsHeld(Control) && IsHeld(Menu))
        {
            if (vk == M)
            {
                MicChordPressed?.Invoke();
                return true;
            }
            if (vk == S)
            {
                SoundChordPressed?.Invoke();
                return true;
            }
        }
        return false;
    }

    /// <summary>A key came up; the tap keys decide here whether the press was a tap.</summary>
    private bool KeyUp(int vk)
    {
        var keys = binding;
        if (vk == keys.Dictation.Code && dictationDown)
        {
            dictationDown = false;
            holdKey?.Release();
            if (MasksAltMenu && dictationAlone && IsAlt(vk))
            {
                MaskAlt();
            }
            DictationKeyMoved?.Invoke(false);
            if (holdKey is not null)
            {
                HoldChanged?.Invoke(false);
            }
        }

        if (vk != 0 && vk == pressed)
        {
            pressed = 0;
            var role = vk == keys.Listen.Code ? TapKey.Listen : TapKey.Send;
            var held = Environment.TickCount64 - pressedAt;
            var why = spoiled ?? (held > TapWithin.TotalMilliseconds ? $"held {held} ms" : null);
            spoiled = null;
            if (why is null)
            {
                Tapped?.Invoke(role);
            }
            else
            {
                Missed?.Invoke(role, why);
            }
        }
        return false;
    }

    private static bool IsAlt(int vk) => vk is Menu or 0xA4 or 0xA5;

    /// <summary>Presses and lets go of an unassigned key, so that Windows does not take the Alt as a menu key.</summary>
    private static void MaskAlt()
    {
        User32.Send(
        [
            new User32.Input { Type = User32.KeyboardInput, Key = new User32.KeyInput { VirtualKey = MaskKey } },
            new User32.Input { Type = User32.KeyboardInput, Key = new User32.KeyInput { VirtualKey = MaskKey, Flags = User32.KeyUp } },
        ]);
    }
}

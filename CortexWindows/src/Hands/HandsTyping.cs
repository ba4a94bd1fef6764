using System.Runtime.InteropServices;

namespace Cortex.Windows.Hands;

/// <summary>Types text into the focused control as Unicode key presses (SendInput), a character at a
/// time with no keyboard layout in between; a line break goes as the Enter key.</summary>
internal static class HandsTyping
{
    private const uint KeyboardInput = 1;
    private const uint KeyUp = 0x0002;
    private const uint Unicode = 0x0004;
    private const ushort Return = 0x0D;

    /// <summary>Sends <paramref name="text"/>; false when Windows took none of the presses (another
    /// desktop, or a window of higher integrity in front).</summary>
    public static bool Type(string text)
    {
        var inputs = new List<Input>(text.Length * 2);
        foreach (var c in text.Replace("\r\n", "\n"))
        {
            if (c == '\n')
            {
                inputs.Add(Key(Return, (char)0, 0));
                inputs.Add(Key(Return, (char)0, KeyUp));
                continue;
            }
            inputs.Add(Key(0, c, Unicode));
            inputs.Add(Key(0, c, Unicode | KeyUp));
        }
        if (inputs.Count == 0)
        {
            return true;
        }
        var array = inputs.ToArray();
        return SendInput((uint)array.Length, array, Marshal.SizeOf<Input>()) == array.Length;
    }

    /// <summary>Presses Backspace <paramref name="count"/> times; false when Windows took none of the presses.</summary>
    public static bool Erase(int count)
    {
        if (count <= 0)
        {
            return true;
        }
        var inputs = new Input[count * 2];
        for (var i = 0; i < count; i++)
        {
            inputs[i * 2] = Key(Backspace, '\0', 0);
            inputs[i * 2 + 1] = Key(Backspace, '\0', KeyUp);
        }
        return SendInput((uint)inputs.Length, inputs, Marshal.SizeOf<Input>()) == inputs.Length;
    }

    private const ushort Backspace = 0x08;

    /// <summary>Presses <paramref name="key"/> with <paramref name="modifier"/> held (Ctrl+C and the like); false when Windows took none of the presses.</summary>
    public static bool Press(ushort modifier, ushort key)
    {
        Input[] inputs =
        [
            Key(modifier, '\0', 0),
            Key(key, '\0', 0),
            Key(key, '\0', KeyUp),
            Key(modifier, '\0', KeyUp),
        ];
        return SendInput((uint)inputs.Length, inputs, Marshal.SizeOf<Input>()) == inputs.Length;
    }

    private static Input Key(ushort virtualKey, char scan, uint flags) =>
        new() { Type = KeyboardInput, Key = new KeyInput { VirtualKey = virtualKey, ScanCode = scan, Flags = flags } };

    [StructLayout(LayoutKind.Sequential)]
    private struct KeyInput
    {
        public ushort VirtualKey;
        public ushort ScanCode;
        public uint Flags;
        public uint Time;
        public nint ExtraInfo;
    }

    [StructLayout(LayoutKind.Explicit)]
    private struct Input
    {
        [FieldOffset(0)] public uint Type;
        [FieldOffset(8)] public KeyInput Key;
        [FieldOffset(8)] private MouseSize size;
    }

    /// <summary>The union's largest member (MOUSEINPUT), so the struct has the size SendInput checks.</summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct MouseSize
    {
        public int X, Y;
        public uint Data, Flags, Time;
        public nint ExtraInfo;
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern uint SendInput(uint count, Input[] inputs, int size);
}

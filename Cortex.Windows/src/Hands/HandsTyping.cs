using static Cortex.Windows.Native.User32;

namespace Cortex.Windows.Hands;

/// <summary>Types text into the focused control as Unicode key presses (SendInput), a character at a
/// time with no keyboard layout in between; a line break goes as the Enter key.</summary>
internal static class HandsTyping
{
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
        return Send(inputs.ToArray());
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
        return Send(inputs);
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
        return Send(inputs);
    }

    private static Input Key(ushort virtualKey, char scan, uint flags) =>
        new() { Type = KeyboardInput, Key = new KeyInput { VirtualKey = virtualKey, ScanCode = scan, Flags = flags } };
}

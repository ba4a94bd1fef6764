using Cortex.Core.Desktop.Capture;

namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>
/// Keeps the dictation key's capture gate in step with the key: the hook's moves close and open
/// it, and while it is closed each tick checks that the key is really still down, so that a key-up
/// the hook missed does not leave capture shut.
/// </summary>
/// <param name="gate">The gate capture reads.</param>
/// <param name="keyHeld">Whether the key is down now, read from the keyboard itself.</param>
public sealed class KeyGateWatch(CaptureKeyGate gate, Func<bool> keyHeld, Action<string> log)
{
    /// <summary>Whether ticks are needed: only while the gate is closed.</summary>
    public bool NeedsTicks => gate.IsClosed;

    /// <summary>The hook saw the key go down or come up.</summary>
    public void Moved(bool down)
    {
        if (down)
        {
            gate.KeyDown();
        }
        else
        {
            gate.KeyUp();
        }
    }

    /// <summary>Opens the gate when the key is up although no key-up came.</summary>
    public void Tick()
    {
        if (gate.IsClosed && !keyHeld())
        {
            gate.KeyUp();
            log("[dictation] the key-up was missed; the capture gate is open again");
        }
    }

    /// <summary>Opens the gate whatever the key is doing (a reset, a session switch, exit).</summary>
    public void LetGo() => gate.KeyUp();
}

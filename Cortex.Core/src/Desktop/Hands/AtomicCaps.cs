namespace Cortex.Core.Desktop.Hands;

/// <summary>What the desktop's smallest acts can do here, as the agent is told.</summary>
public static class AtomicCaps
{
    /// <summary>The acts the hands offer: "windows" (list them), "type" and "copy"; none without hands.</summary>
    public static IReadOnlyList<string> For(IAtomicHands? hands)
    {
        if (hands is null) return [];
        var caps = new List<string>();
        if (hands.Windows is not null) caps.Add("windows");
        if (hands is IHandsKeyboard) caps.Add("type");
        if (hands is IHandsClipboard) caps.Add("copy");
        return caps;
    }

    /// <summary>Whether the windows on screen can be read, so the agent may name them as targets.</summary>
    public static bool VisibleTargets(IAtomicHands? hands) => hands?.Windows is not null;
}

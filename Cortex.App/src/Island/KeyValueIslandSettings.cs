using Cortex.Core.Desktop;

namespace Cortex.App.Island;

/// <summary>The island's settings saved in the key-value store, kept across launches.</summary>
public sealed class KeyValueIslandSettings(IKeyValueStore store) : IIslandSettings
{
    public const string TopEdgeKey = "island.at_top_edge";
    public const string PinnedDisplayKey = "island.pinned_display";

    /// <summary>Anything but exactly "false", including no stored value, reads as at the top edge.</summary>
    public bool AtTopEdge => store.GetString(TopEdgeKey) != "false";

    /// <summary>A null pin (follow the window in front) removes the saved display.</summary>
    public string? PinnedDisplayId
    {
        get => store.GetString(PinnedDisplayKey);
        set
        {
            if (value is null)
                store.Remove(PinnedDisplayKey);
            else
                store.SetString(PinnedDisplayKey, value);
        }
    }
}

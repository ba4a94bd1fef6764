namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>A leaf of the personalize tree: one page of settings.</summary>
public enum PersonalizeLeaf
{
    You,
    Account,
    Voice,
    Modes,
    McpConnections,
    Apps,
    Everyday,
    Desktop,
    Dictation,
    Offline,
    Privacy,
    Developer,
    Visual,
    WindowMaterial,
    Sound,
    SoundMode,
}

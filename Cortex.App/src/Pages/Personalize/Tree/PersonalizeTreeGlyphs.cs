namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>The Segoe glyphs the Personalize tree's marks are drawn with.</summary>
public static class PersonalizeTreeGlyphs
{
    /// <summary>Working offline: the airplane.</summary>
    public const string Airplane = "\uE709";
}

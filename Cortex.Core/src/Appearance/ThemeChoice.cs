namespace Cortex.Core.Appearance;

/// <summary>One theme on offer, with the title shown for it.</summary>
public sealed record ThemeChoice(AppTheme Value, string Title);

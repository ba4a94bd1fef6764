namespace Cortex.App.Pages.Recent;

/// <summary>The last entry of the flat feed while older rows can still be paged in; showing it asks for them.</summary>
public sealed record RecentFooter;

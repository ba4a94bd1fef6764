namespace Cortex.App.Pages.Recent;

/// <summary>A section header in the flat feed: its title, the gap above it, and whether the section is being refreshed.</summary>
public sealed record RecentHeader(string Title, RecentGap Gap, bool Refreshing);

using Cortex.App.Shared;

namespace Cortex.App.Pages.Search;

/// <summary>One setting the search can find: its title and where it opens.</summary>
public sealed record GlobalSearchSetting(string Title, NavTarget Target);

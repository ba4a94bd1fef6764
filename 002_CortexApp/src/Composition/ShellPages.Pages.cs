using Cortex.App.Pages.Home;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Recent;
using Cortex.App.Pages.Search;

namespace Cortex.App.Composition;

/// <summary>The Studio window's Recent, Search and Personalize pages.</summary>
public sealed partial class ShellPages
{
    public ShellPages(HomeViewModel home, RecentViewModel recent, GlobalSearchViewModel search,
        PersonalizeHubViewModel personalize)
        : this(home)
    {
        Recent = recent;
        Search = search;
        Personalize = personalize;
    }

    public RecentViewModel Recent { get; }

    public GlobalSearchViewModel Search { get; }

    public PersonalizeHubViewModel Personalize { get; }
}

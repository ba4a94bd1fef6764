using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.ViewModels;

namespace Cortex.App.Shell.Studio;

/// <summary>The names that lead to what the Studio shows now, for the header's crumbs.</summary>
public static class StudioDetailTrail
{
    /// <summary>
    /// The rail page the view sits under, then, when a detail is open, the kind of each detail
    /// level from the bottom up. Empty where no rail page holds the view.
    /// </summary>
    public static IReadOnlyList<string> Crumbs(ShellViewModel shell, PersonalizeLeaf? leaf)
    {
        var onDetail = shell.Destination == ShellDestination.Detail;
        var page = StudioPages.Current(onDetail ? shell.DetailRoot : shell.Destination, leaf, shell.ShowsDemoSettings);
        var crumbs = new List<string>();
        if (page is { } root) crumbs.Add(StudioPages.Title(root));
        if (onDetail && shell.DetailTarget is { } target) crumbs.Add(target.Kind);
        return crumbs;
    }
}

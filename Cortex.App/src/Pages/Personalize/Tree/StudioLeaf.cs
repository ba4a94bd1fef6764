using Cortex.App.Shell.Studio;

namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>
/// A settings leaf as the Studio shows it: the rail page it lights, the related pages shown with
/// it, and the pages it lists below them.
/// </summary>
public sealed record StudioLeaf(
    StudioPage Page,
    IReadOnlyList<PersonalizeLeafPageViewModel> Related,
    IReadOnlyList<PersonalizeLeafPageViewModel> Lists);

namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>
/// Which personalize leaves the product ships: the Desktop and Dictation leaves ride on
/// Desktop Control, and the Developer leaf on the developer switch.
/// </summary>
public sealed record PersonalizeTreeGates(bool DesktopControl, bool Developer)
{
    /// <summary>Whether a leaf is shown.</summary>
    public bool Shows(PersonalizeLeaf leaf) => leaf switch
    {
        PersonalizeLeaf.Desktop or PersonalizeLeaf.Dictation => DesktopControl,
        PersonalizeLeaf.Developer => Developer,
        _ => true,
    };
}

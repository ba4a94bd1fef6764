namespace Cortex.App.Shell.Studio;

/// <summary>A group of the Studio rail a page is shelved under.</summary>
public enum StudioGroup
{
    Primary,
    Settings,
    ThisComputer,
    SetApart,
    Footer,
}

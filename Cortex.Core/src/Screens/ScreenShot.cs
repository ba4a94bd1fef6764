namespace Cortex.Core.Screens;

/// <summary>One shot a screens manifest asks for: the page it shows, the theme, whether the mouse sweeps it,
/// and a height other than the window's.</summary>
public sealed record ScreenShot(string Id, string Page, string Theme, bool Interact = false, int? Height = null)
{
    /// <summary>The PNG the shot is written to.</summary>
    public string FileName => Id + ".png";
}

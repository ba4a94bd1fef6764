using Cortex.App.Call;

namespace Cortex.App.Island;

/// <summary>A change to the island's mode caption: the caption to show now, or that its reason went.</summary>
public readonly record struct IslandModeCaptionChange(string? Caption, bool ReasonGone);

/// <summary>The island's caption for desktop mode: "Desktop mode on" when the mode starts acting here, a
/// notice the call raises while it acts, and word that the reason went once the mode stops.</summary>
public sealed class IslandModeCaption
{
    bool acting;
    string? notice;

    /// <summary>The change from what was seen last, given whether desktop mode acts here and the call's notice.</summary>
    public IslandModeCaptionChange Observe(bool acting, string? notice)
    {
        string? caption = null;
        if (acting && !this.acting) caption = DesktopModeText.On;
        else if (acting && notice is not null && notice != this.notice) caption = notice;
        var gone = !acting && this.acting;
        this.acting = acting;
        this.notice = notice;
        return new IslandModeCaptionChange(caption, gone);
    }
}

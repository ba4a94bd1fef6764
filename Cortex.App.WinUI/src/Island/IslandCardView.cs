using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Island;

/// <summary>The island's card pieces that more than one surface draws.</summary>
public static class IslandCardView
{
    /// <summary>A brand's logo, <paramref name="size"/> DIPs square. The brands' art is not in the project, so
    /// the logo is a blank square named for the brand.</summary>
    public static FrameworkElement Logo(string brand, double size)
    {
        var logo = new Border { Width = size, Height = size };
        AutomationProperties.SetName(logo, brand);
        return logo;
    }
}

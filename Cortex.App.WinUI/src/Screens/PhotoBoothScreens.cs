using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Media;

using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.App.Screens;

/// <summary>The photo booth's states as the screens run shows them, and the Offline page's booth rows it scrolls to.</summary>
public static class PhotoBoothScreens
{
    /// <summary>Every state a "photo-booth" shot may name.</summary>
    public static readonly IReadOnlyList<string> States = ["ready", "attract", "warming", "one-moment", "staff", "wall"];

    /// <summary>The warm-up card a state shows; null for a booth that is ready.</summary>
    public static PhotoBoothWarmup? WarmupFor(string state) => state switch
    {
        "warming" => PhotoBoothWarmup.Of(8_000, PhotoBoothWarmupTimes.Default, 2_500, null, null, null, null,
            null, null, null, null, null, null),
        _ => null,
    };

    /// <summary>The staff panel of an event some hours in.</summary>
    public static readonly PhotoBoothStaffView StaffSample = new(
        TimeSpan.FromMinutes(150), 48, 41, 33, 1, 820, 1_400, 9_200, 120_000,
        ["The camera stopped for a moment and came back"], [], "", null, null,
        "Integrated Camera", true, "Looked at 41 photos, took none down");

    /// <summary>Scrolls the element with the automation id into view; false when the page has none.</summary>
    public static bool BringIntoView(DependencyObject root, string automationId)
    {
        if (Find(root, automationId) is not { } found) return false;
        found.StartBringIntoView();
        return true;
    }

    private static UIElement? Find(DependencyObject node, string automationId)
    {
        if (node is UIElement element && AutomationProperties.GetAutomationId(element) == automationId) return element;
        for (var index = 0; index < VisualTreeHelper.GetChildrenCount(node); index++)
            if (Find(VisualTreeHelper.GetChild(node, index), automationId) is { } found) return found;
        return null;
    }
}

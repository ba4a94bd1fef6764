/*
 * Drives the action-items page from a meeting view model. Reflect writes the count, the empty
 * message, the automation name and the swap between the close button and the updating tag. It then
 * rebuilds the item rows only when the list's contents differ from the last list drawn, and shows
 * the most recent said line. The close handler calls back into whichever meeting Reflect last
 * received, so closing does nothing before the first Reflect.
 */
using MediaBrush = Microsoft.UI.Xaml.Media.Brush;
using MediaImaging = Microsoft.UI.Xaml.Media.Imaging;
using MicrosoftUI = Microsoft.UI;
using Shapes = Microsoft.UI.Xaml.Shapes;
using WinUI = Microsoft.UI.Xaml;

namespace Cortex.App.Island;

/// <summary>
/// A docked orb's page of the meeting's action items: one ruled line per item, the latest thing said above
/// them, and a close button that gives way to an "updating" tag while the items are being rewritten.
/// </summary>
public sealed partial class DockedOrbActionItems : WinUI::Controls.UserControl
{
    /// <summary>
    /// Set by each Reflect call; OnClose uses it, so the close button does nothing until a meeting
    /// has been reflected.
    /// </summary>
    private IslandMeetingViewModel? _meeting;
    /// <summary>
    /// The list last drawn. It is null before the first draw, so the first call always builds, even
    /// for an empty list.
    /// </summary>
    private IReadOnlyList<string>? _shown;

    public DockedOrbActionItems()
    {
        InitializeComponent();
        Heading.Text = "Action items";
        CloseButton.Content = "Close".ToUpper(System.Globalization.CultureInfo.CurrentCulture);
        WinUI::Automation.AutomationProperties.SetName(CloseButton, "Close");
        WinUI::Controls.ToolTipService.SetToolTip(CloseButton, "Close the action items");
        UpdatingTag.Text = "Updating…".ToUpper(System.Globalization.CultureInfo.CurrentCulture);
        Empty.Text = "No action items yet";
    }

    /// <summary>Called on every meeting change; cheap while the lines are unchanged.</summary>
    public void Reflect(IslandMeetingViewModel meeting)
    {
        _meeting = meeting;
        var items = meeting.ActionItems;
        var updating = meeting.ActionItemsUpdating;
        Count.Text = items.Count == 0 ? string.Empty : IslandActionItemsText.Count(items.Count);
        // The close button and the updating tag take opposite visibilities, so exactly one of them
        // shows at any time.
        CloseButton.Visibility = updating ? WinUI::Visibility.Collapsed : WinUI::Visibility.Visible;
        UpdatingTag.Visibility = updating ? WinUI::Visibility.Visible : WinUI::Visibility.Collapsed;
        Empty.Visibility = items.Count == 0 ? WinUI::Visibility.Visible : WinUI::Visibility.Collapsed;
        WinUI::Automation.AutomationProperties.SetName(this, IslandActionItemsText.Spoken(items.Count));
        ReflectItems(items);
        ReflectLatest(meeting);
    }

    private void ReflectItems(IReadOnlyList<string> items)
    {
        // SequenceEqual compares the strings in order. A new list holding the same strings as the
        // drawn one returns here without touching the rows.
        if (_shown is not null && _shown.SequenceEqual(items))
        {
            return;
        }
        _shown = items;
        // Rows are rebuilt from scratch instead of being patched, so the rules on the last row and
        // the order of the rows stay correct.
        Items.Children.Clear();
        var red = (MediaBrush)Resources["IslandMeetingYouBrush"];
        var hairline = (MediaBrush)Resources["IslandFillChipBrush"];
        var ink = (MediaBrush)Resources["IslandInkBrush"];
        // With three items, the borders get bottom thicknesses of 1, 1 and 0.
        for (var i = 0; i < items.Count; i++)
        {
            var row = new WinUI::Controls.Grid { ColumnSpacing = 14, Padding = new(0, 14, 0, 14) };
            row.ColumnDefinitions.Add(new() { Width = WinUI::GridLength.Auto });
            row.ColumnDefinitions.Add(new() { Width = new(1, WinUI::GridUnitType.Star) });
            // The dot is 6 high and its top sits 9 down, so its centre is at 12. That is half the
            // 24-pixel line height, which centres the dot on the first line of wrapped text.
            var mark = new Shapes::Ellipse { Width = 6, Height = 6, Fill = red, VerticalAlignment = WinUI::VerticalAlignment.Top, Margin = new(2, 9, 0, 0) };
            // The Raw view keeps the decorative dot out of the control and content views, so
            // screen readers reach only the item text.
            WinUI::Automation.AutomationProperties.SetAccessibilityView(mark, Microsoft.UI.Xaml.Automation.Peers.AccessibilityView.Raw);
            var line = new WinUI::Controls.TextBlock
            {
                Style = (WinUI::Style)WinUI::Application.Current.Resources["BodyText"],
                FontSize = (double)WinUI::Application.Current.Resources["SagaHeadlineSize"],
                LineHeight = 24,
                LineStackingStrategy = WinUI::LineStackingStrategy.BlockLineHeight,
                TextWrapping = WinUI::TextWrapping.Wrap,
                Foreground = ink,
                Text = items[i],
            };
            WinUI::Controls.Grid.SetColumn(line, 1);
            row.Children.Add(mark);
            row.Children.Add(line);
            // Rules between the lines, not after the last one: the page is complete at its bottom edge.
            Items.Children.Add(new WinUI::Controls.Border { BorderBrush = hairline, BorderThickness = new(0, 0, 0, i < items.Count - 1 ? 1 : 0), Child = row });
        }
    }

    private void ReflectLatest(IslandMeetingViewModel meeting)
    {
        var said = meeting.Said;
        // The latest-line area collapses entirely when nothing has been said yet.
        Latest.Visibility = said.Count == 0 ? WinUI::Visibility.Collapsed : WinUI::Visibility.Visible;
        if (said.Count == 0)
        {
            return;
        }
        // ^1 takes the last entry, the most recent thing said.
        var line = said[^1];
        LatestTag.Text = line.Tag;
        // The tag is coloured by speaker, using the same brush as the item dots when the line is
        // the user's own.
        LatestTag.Foreground = (MediaBrush)Resources[line.You ? "IslandMeetingYouBrush" : "IslandMeetingOthersBrush"];
        LatestWords.Text = line.Words;
    }

    private void OnClose(object sender, WinUI::RoutedEventArgs e) => _meeting?.CloseActionItems();
}

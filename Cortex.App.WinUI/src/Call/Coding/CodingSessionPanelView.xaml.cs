using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call.Coding;

/// <summary>The coding session under way on the call: where it runs, what it was asked, what it did, and stopping it.</summary>
public sealed partial class CodingSessionPanelView : UserControl
{
    public static readonly DependencyProperty PanelProperty = DependencyProperty.Register(
        nameof(Panel), typeof(CodingSessionPanelViewModel), typeof(CodingSessionPanelView),
        new PropertyMetadata(null, (d, e) => ((CodingSessionPanelView)d).Root.DataContext = e.NewValue));

    public CodingSessionPanelView() => InitializeComponent();

    public CodingSessionPanelViewModel? Panel
    {
        get => (CodingSessionPanelViewModel?)GetValue(PanelProperty);
        set => SetValue(PanelProperty, value);
    }
}

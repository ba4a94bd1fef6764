using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call.Coding;

public sealed partial class CodingGuideView : UserControl
{
    public static readonly DependencyProperty GuideProperty = DependencyProperty.Register(
        nameof(Guide), typeof(CodingGuide), typeof(CodingGuideView),
        new PropertyMetadata(null, (d, _) => ((CodingGuideView)d).Bindings.Update()));

    public CodingGuide Guide
    {
        get => (CodingGuide)GetValue(GuideProperty);
        set => SetValue(GuideProperty, value);
    }

    public CodingGuideView()
    {
        // Loads the view's XAML content and sets up its bindings.
        InitializeComponent();
    }
}

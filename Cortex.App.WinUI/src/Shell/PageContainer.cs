using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// Holds a page's body at the page width the shell gives it; Tabs names the tab the page belongs to.
public sealed class PageContainer : ContentControl
{
    public static readonly DependencyProperty TabsProperty = DependencyProperty.Register(
        nameof(Tabs), typeof(string), typeof(PageContainer), new PropertyMetadata(string.Empty));

    public PageContainer()
    {
        IsTabStop = false;
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        VerticalContentAlignment = VerticalAlignment.Top;
    }

    public string Tabs { get => (string)GetValue(TabsProperty); set => SetValue(TabsProperty, value); }
}

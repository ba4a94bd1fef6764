using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A photo or media turn's card: its title and what the turn says about it.</summary>
public sealed partial class MediaCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(MediaCardView),
        new PropertyMetadata(null, (d, e) => ((MediaCardView)d).Root.DataContext = e.NewValue));

    public MediaCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }
}

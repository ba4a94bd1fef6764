using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A movies turn's card: its title and the showings as the turn gives them.</summary>
public sealed partial class MovieCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(MovieCardView),
        new PropertyMetadata(null, (d, e) => ((MovieCardView)d).Root.DataContext = e.NewValue));

    public MovieCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }
}

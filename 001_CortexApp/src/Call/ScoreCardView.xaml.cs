using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A scores turn's card: its title and the scores as the turn gives them.</summary>
public sealed partial class ScoreCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(ScoreCardView),
        new PropertyMetadata(null, (d, e) => ((ScoreCardView)d).Root.DataContext = e.NewValue));

    public ScoreCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }
}

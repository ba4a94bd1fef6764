using Cortex.App.ViewModels;
using Cortex.Core.Voice;
using TranscriptEntry = Cortex.App.ViewModels.TranscriptEntry;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

namespace Cortex.App.Call;

/// <summary>A photo or media turn's card: its title, what the turn says about it, and the picture or videos it carries.</summary>
public sealed partial class MediaCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(MediaCardView),
        new PropertyMetadata(null, (d, _) => ((MediaCardView)d).Reflect()));

    public MediaCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    /// <summary>The call's picture, read from its file.</summary>
    public ImageSource? Picture => Entry?.Payload is CallPictureRef picture ? new BitmapImage(new Uri(picture.Path)) : null;

    /// <summary>The videos a video turn links to.</summary>
    public IReadOnlyList<ResultLinkRef> Videos => (Entry?.Payload as VideoCardsRef)?.Videos ?? [];

    /// <summary>Draws the entry given now: a reused card shows its new entry's words, picture and videos.</summary>
    private void Reflect()
    {
        Root.DataContext = Entry;
        Shown.Source = Picture;
        VideoList.ItemsSource = Videos;
    }
}

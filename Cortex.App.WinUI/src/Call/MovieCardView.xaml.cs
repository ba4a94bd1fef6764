using Cortex.App.ViewModels;
using Cortex.Wire.Voice;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A movies turn's card: the film, opened through the call, when it shows, and each theater's showings.</summary>
public sealed partial class MovieCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(MovieCardView),
        new PropertyMetadata(null, (d, _) => ((MovieCardView)d).Reflect()));

    public MovieCardView()
    {
        InitializeComponent();
        Open.Click += (_, _) =>
        {
            if (Uri.TryCreate(Link, UriKind.Absolute, out var link))
            {
                CallLinks.Open(link);
            }
        };
    }

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    private MovieCard? Card => Entry?.Payload as MovieCard;

    public string Title => Card?.Title ?? "";

    public string When => Card?.When ?? "";

    public string Link => Card?.Url ?? "";

    public IReadOnlyList<TheaterRow> Theaters => Card?.Theaters.Select(theater => new TheaterRow(theater)).ToArray() ?? [];

    private void Reflect()
    {
        TitleLine.Text = Title;
        WhenLine.Text = When;
        TheaterList.ItemsSource = Theaters;
    }
}

/// <summary>One theater as the movie card shows it: its name, how far it is, and its showtimes on one line.</summary>
public sealed record TheaterRow(MovieTheater Theater)
{
    public string Name => Theater.Name;

    public string Distance => Theater.Distance is [_, ..] distance ? CardText.Distance(distance) : "";

    public string Showtimes => string.Join("  ", Theater.Showtimes);
}

using Cortex.App.ViewModels;
using Cortex.Wire.Voice;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Call;

/// <summary>A scores turn's card: each game's chip, then its teams with their places and scores, the winner marked.</summary>
public sealed partial class ScoreCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(ScoreCardView),
        new PropertyMetadata(null, (d, _) => ((ScoreCardView)d).GameList.ItemsSource = ((ScoreCardView)d).Games));

    public ScoreCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    public IReadOnlyList<GameRow> Games =>
        (Entry?.Payload as ScoreCard)?.Games.Select(game => new GameRow(game)).ToArray() ?? [];
}

/// <summary>One game as the score card shows it: its chip (LIVE with the clock, FINAL, or when it starts) and its teams.</summary>
public sealed record GameRow(ScoreGame Game)
{
    public string Chip => GameStatus.Chip(Game.Status, Game.Detail, Game.Date);

    public IReadOnlyList<TeamRow> Teams => Game.Teams.Select(team => new TeamRow(team,
        GameStatus.IsWinner(team.Name, Game.Winner, Game.Status),
        GameStatus.IsLoser(team.Name, Game.Winner, Game.Status))).ToArray();
}

/// <summary>One team of a game: its place, name and score; a final's winner in bold, its loser dimmed.</summary>
public sealed record TeamRow(ScoreTeam Team, bool IsWinner, bool IsLoser)
{
    public string Name => Team.Name;

    public string Score => Team.Score;

    public string Rank => Team.Rank is [_, ..] rank ? CardText.Ranking(rank) : "";

    public global::Windows.UI.Text.FontWeight Weight => IsWinner ? FontWeights.SemiBold : FontWeights.Normal;

    public Brush Ink => CardText.Ink(IsLoser ? "TextTertiaryBrush" : "TextPrimaryBrush");
}

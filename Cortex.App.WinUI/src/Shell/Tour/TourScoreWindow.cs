using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.Core.Desktop.ScreenText;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;
using Windows.Graphics;

namespace Cortex.App.Shell.Tour;

/// <summary>
/// The dictation tour's scores: the words a dictation kept and the ones it cut (struck through),
/// played for a moment just under the caret they were typed at.
/// </summary>
public sealed class TourScoreWindow : Window
{
    /// <summary>How long the words stay.</summary>
    private static readonly TimeSpan PlayedFor = TimeSpan.FromSeconds(4);

    /// <summary>The gap under the caret, in view units.</summary>
    private const double Gap = 6;

    private readonly TextBlock words = new() { FontSize = 14, TextWrapping = TextWrapping.Wrap, MaxWidth = 420, Foreground = new SolidColorBrush(Colors.White) };
    private readonly Border root;
    private readonly DispatcherQueueTimer fade;
    private PixelRect? at;

    public TourScoreWindow()
    {
        Title = "Cortex tour scores";
        ToolWindows.Float(this, onTop: true);
        root = new Border
        {
            Background = new SolidColorBrush(Colors.Black),
            CornerRadius = new CornerRadius(6),
            Padding = new Thickness(10, 6, 10, 6),
            Child = words,
        };
        Content = root;
        fade = DispatcherQueue.CreateTimer();
        fade.Interval = PlayedFor;
        fade.IsRepeating = false;
        fade.Tick += (_, _) => AppWindow.Hide();
        Closed += (_, _) => fade.Stop();
    }

    /// <summary>Plays a dictation's words under the caret, in physical pixels.</summary>
    public void Play(PixelRect caret, IReadOnlyList<ModeTourWord> cut)
    {
        words.Inlines.Clear();
        foreach (var word in cut)
        {
            if (words.Inlines.Count > 0)
            {
                words.Inlines.Add(new Run { Text = " " });
            }
            words.Inlines.Add(new Run
            {
                Text = word.Text,
                TextDecorations = word.Dropped ? global::Windows.UI.Text.TextDecorations.Strikethrough : global::Windows.UI.Text.TextDecorations.None,
                Foreground = new SolidColorBrush(word.Dropped ? Colors.Gray : Colors.White),
            });
            if (word.Fix is { Length: > 0 } fix)
            {
                words.Inlines.Add(new Run { Text = " " + fix, FontWeight = FontWeights.SemiBold });
            }
        }
        at = caret;
        Place();
        AppWindow.Show(false);
        fade.Stop();
        fade.Start();
    }

    /// <summary>The field the words went into moved: the scores follow it, just under its top left.</summary>
    public void Settle(PixelRect field)
    {
        if (at is null || !AppWindow.IsVisible)
        {
            return;
        }
        at = at.Value with { X = Math.Max(field.X, Math.Min(at.Value.X, field.X + field.Width)) };
        Place();
    }

    private void Place()
    {
        if (at is not { } caret)
        {
            return;
        }
        var scale = ToolWindows.Scale(this);
        root.Measure(new global::Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
        var width = (int)Math.Ceiling(root.DesiredSize.Width * scale);
        var height = (int)Math.Ceiling(root.DesiredSize.Height * scale);
        AppWindow.MoveAndResize(new RectInt32(
            (int)caret.X,
            (int)(caret.Y + caret.Height + Gap * scale),
            Math.Max(1, width),
            Math.Max(1, height)));
    }
}

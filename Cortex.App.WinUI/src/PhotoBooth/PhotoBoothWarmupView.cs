using Cortex.App.Theme;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using static Cortex.App.Theme.Res;

namespace Cortex.App.PhotoBooth;

/// <summary>
/// The Photo Booth's own first run — model staging shown as a card over a dimmed
/// room, with a title, a thin progress gauge, a status line and the time remaining.
/// <para>
/// A retry sits under a failure. In quiet mode the card sheds its scrim and title
/// and shrinks to a compact card at the top left, until a failure brings the full
/// card back.
/// </para>
/// </summary>
internal sealed class PhotoBoothWarmupView
{
    /// <summary>The staging card's measure.</summary>
    private const double CardWidth = 360;

    /// <summary>The compact measure in quiet mode.</summary>
    private const double QuietWidth = 240;

    /// <summary>The card's title size.</summary>
    private const double TitleSize = 22;

    private readonly Border _dim;
    private readonly Border _card;
    private readonly TextBlock _title;
    private readonly ProgressBar _bar;
    private readonly TextBlock _status;
    private readonly TextBlock _remaining;
    private readonly Button _retry;
    private bool _quiet;
    /// <summary>
    /// Show skips an update equal to this one, so the constructor pre-fills the status with
    /// Starting.Status to match.
    /// </summary>
    private PhotoBoothWarmup _shown = PhotoBoothWarmup.Starting;

    public PhotoBoothWarmupView(Action retry)
    {
        _title = PhotoBoothBrand.Display(TitleSize, Brush("TextPrimaryBrush"), "Getting the photo booth ready");

        _bar = new ProgressBar
        {
            Minimum = 0,
            Maximum = 1,
            IsIndeterminate = false,
            Height = 4,
            MinHeight = 4,
            Background = Brush("Accent30Brush"),
            Foreground = Brush("AccentBrush"),
            Margin = new Thickness(0, Get<double>("Space12"), 0, 0),
        };

        // A thin gauge: override the template's own track height too.
        _bar.Resources["ProgressBarTrackHeight"] = 4.0;
        // The gauge has no visible label, so it is given a name for assistive technology.
        AutomationProperties.SetName(_bar, "Getting the photo booth ready");

        _status = Line("FootnoteText", PhotoBoothWarmup.Starting.Status, "TextSecondaryBrush");
        AutomationProperties.SetLiveSetting(_status, AutomationLiveSetting.Polite);

        _remaining = PhotoBoothBrand.Eyebrow(Brush("TextSecondaryBrush"));
        _remaining.VerticalAlignment = VerticalAlignment.Center;
        _remaining.Margin = new Thickness(Get<double>("Space12"), 0, 0, 0);
        // The time remaining sits in the Auto column; the status takes the star column and wraps
        // to its left.
        Grid.SetColumn(_remaining, 1);

        var caption = new Grid { Margin = new Thickness(0, Get<double>("Space12"), 0, 0) };
        caption.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        caption.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        caption.Children.Add(_status);
        caption.Children.Add(_remaining);

        _retry = new Button
        {
            Style = Res.Style("PrimaryButton"),
            Content = PhotoBoothBrand.Caps("Retry"),
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(0, Get<double>("Space16"), 0, 0),
            Visibility = Visibility.Collapsed,
        };
        AutomationProperties.SetName(_retry, "Retry");
        // The button stays visible after a click until a Show arrives without an error.
        _retry.Click += (_, _) => retry();

        _card = new Border
        {
            Background = Brush("PopupSurfaceBrush"),
            BorderBrush = Brush("BorderBrush"),
            BorderThickness = new Thickness(1),
            CornerRadius = Get<CornerRadius>("RadiusLg"),
            Padding = new Thickness(Get<double>("Space20")),
            Margin = new Thickness(Get<double>("Space16")),
            MaxWidth = CardWidth,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Center,
            Child = new StackPanel { Children = { _title, _bar, caption, _retry } },
        };

        _dim = new Border { Background = Brush("ScrimBrush") };
        // Grid children draw in order, so the scrim sits beneath the card.
        Root = new Grid { Children = { _dim, _card } };
    }

    public FrameworkElement Root { get; }

    /// <summary>
    /// Switches quiet mode: while no failure is shown, the card drops its scrim and
    /// title and shrinks to a compact card at the top left.
    /// </summary>
    public void Quiet(bool quiet)
    {
        // The flag is kept so that later Show calls lay out against it.
        _quiet = quiet;
        Lay();
    }

    public void Show(PhotoBoothWarmup warmup)
    {
        // A repeated update returns early and rewrites nothing.
        if (warmup == _shown)
        {
            return;
        }

        _shown = warmup;
        // Any non-null Error counts as a failure. A failure hides the gauge, shows Retry and
        // brightens the status line.
        var failed = warmup.Error is not null;

        _bar.Value = warmup.Fraction;
        _bar.Visibility = failed ? Visibility.Collapsed : Visibility.Visible;

        _status.Text = warmup.Status;
        _status.Foreground = Brush(failed ? "TextPrimaryBrush" : "TextSecondaryBrush");
        // A failure is announced assertively and may interrupt speech. Progress updates stay
        // polite.
        AutomationProperties.SetLiveSetting(_status, failed ? AutomationLiveSetting.Assertive : AutomationLiveSetting.Polite);

        // SetEyebrow keeps the automation name in step with the glyphs. A null Remaining becomes
        // empty text, and the line below collapses it.
        PhotoBoothBrand.SetEyebrow(_remaining, warmup.Remaining);
        _remaining.Visibility = warmup.Remaining is null ? Visibility.Collapsed : Visibility.Visible;
        _retry.Visibility = failed ? Visibility.Visible : Visibility.Collapsed;
        // Lay reads _shown.Error, so it must run after _shown is updated; a failure then brings
        // the full card back even in quiet mode.
        Lay();
    }

    private void Lay()
    {
        // Quiet mode compacts the card only while no failure is shown.
        var collapsed = _quiet && _shown.Error is null;
        _dim.Visibility = collapsed ? Visibility.Collapsed : Visibility.Visible;
        _title.Visibility = collapsed ? Visibility.Collapsed : Visibility.Visible;
        _card.MaxWidth = collapsed ? QuietWidth : CardWidth;
        _card.HorizontalAlignment = collapsed ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
        _card.VerticalAlignment = collapsed ? VerticalAlignment.Top : VerticalAlignment.Center;
        _card.Padding = new Thickness(Get<double>(collapsed ? "Space12" : "Space20"));
    }

    private static TextBlock Line(string style, string text, string brush)
    {
        var textBlock = Text(style, text, Brush(brush));
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
        // Long statuses stop at two lines and end in an ellipsis, which bounds the card's height.
        textBlock.MaxLines = 2;
        return textBlock;
    }
}

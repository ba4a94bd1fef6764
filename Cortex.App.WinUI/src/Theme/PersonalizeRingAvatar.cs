/*
 * Draws a round avatar inside a progress ring. All four dependency properties share one change
 * callback that redraws everything from the current values. Draw sizes the grid, the track circle,
 * the inner photo circle and the initials from Diameter. It picks the photo when PhotoUrl parses
 * as an absolute URI and the initials otherwise. Arc turns the clamped Progress into the ring's
 * geometry.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Shapes;
using Windows.Foundation;
using Path = Microsoft.UI.Xaml.Shapes.Path;

namespace Cortex.App.Theme;

/// The profile's round avatar: the photo, or the initials without one, inside a ring that fills with the profile's progress.
public sealed class PersonalizeRingAvatar : UserControl
{
    /// <summary>
    /// Each property's change calls Changed, which redraws the whole avatar, so the properties can
    /// be set in any order.
    /// </summary>
    public static readonly DependencyProperty DiameterProperty = DependencyProperty.Register(
        nameof(Diameter), typeof(double), typeof(PersonalizeRingAvatar), new PropertyMetadata(64d, Changed));

    public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register(
        nameof(Progress), typeof(double), typeof(PersonalizeRingAvatar), new PropertyMetadata(0d, Changed));

    public static readonly DependencyProperty InitialsProperty = DependencyProperty.Register(
        nameof(Initials), typeof(string), typeof(PersonalizeRingAvatar), new PropertyMetadata(string.Empty, Changed));

    public static readonly DependencyProperty PhotoUrlProperty = DependencyProperty.Register(
        nameof(PhotoUrl), typeof(string), typeof(PersonalizeRingAvatar), new PropertyMetadata(null, Changed));

    /// <summary>
    /// Stroke thickness of both the track and the arc, in view units.
    /// </summary>
    private const double Ring = 3;
    private readonly Grid root = new();
    private readonly Ellipse track = new() { StrokeThickness = Ring };
    private readonly Path arc = new() { StrokeThickness = Ring, StrokeStartLineCap = PenLineCap.Round, StrokeEndLineCap = PenLineCap.Round };
    private readonly Ellipse photo = new();
    private readonly TextBlock initials = new() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold };

    public PersonalizeRingAvatar()
    {
        track.Stroke = new SolidColorBrush(Colors.Gray) { Opacity = 0.3 };
        // Falls back to a fixed blue when there is no application or the accent brush key is
        // missing.
        arc.Stroke = Application.Current?.Resources.TryGetValue("AccentFillColorDefaultBrush", out var accent) == true
            ? (Brush)accent
            : new SolidColorBrush(Colors.DodgerBlue);
        // Children are added in drawing order: track under arc, with the photo and initials on top
        // in the centre.
        root.Children.Add(track);
        root.Children.Add(arc);
        root.Children.Add(photo);
        root.Children.Add(initials);
        Content = root;
        Draw();
    }

    public double Diameter { get => (double)GetValue(DiameterProperty); set => SetValue(DiameterProperty, value); }

    /// From 0 (an empty ring) to 1 (a full one).
    public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }

    public string Initials { get => (string)GetValue(InitialsProperty); set => SetValue(InitialsProperty, value); }

    public string? PhotoUrl { get => (string?)GetValue(PhotoUrlProperty); set => SetValue(PhotoUrlProperty, value); }

    private static void Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((PersonalizeRingAvatar)d).Draw();

    private void Draw()
    {
        var size = Diameter;
        root.Width = root.Height = size;
        track.Width = track.Height = size;
        // Leaves room for the ring and a gap on each side. Example: a Diameter of 64 gives 64 - 12
        // = 52, never below 0.
        var inner = Math.Max(0, size - 4 * Ring);
        photo.Width = photo.Height = inner;
        initials.Text = Initials ?? string.Empty;
        // Example: an inner size of 52 gives 18.72. Small avatars stop at 8.
        initials.FontSize = Math.Max(8, inner * 0.36);

        // A null, empty or relative PhotoUrl fails to parse, so the initials show instead.
        var hasPhoto = Uri.TryCreate(PhotoUrl, UriKind.Absolute, out var uri);
        photo.Fill = hasPhoto ? new ImageBrush { ImageSource = new BitmapImage(uri), Stretch = Stretch.UniformToFill } : null;
        photo.Visibility = hasPhoto ? Visibility.Visible : Visibility.Collapsed;
        initials.Visibility = hasPhoto ? Visibility.Collapsed : Visibility.Visible;

        // Progress outside 0 to 1 is clamped first, so 1.4 draws a full ring and -0.2 none.
        arc.Data = Arc(size, Math.Clamp(Progress, 0, 1));
    }

    /// The ring's filled part, clockwise from twelve o'clock.
    private static Geometry? Arc(double size, double progress)
    {
        // Returns null for no progress, which leaves the arc drawing nothing.
        if (progress <= 0) return null;
        // The radius runs through the middle of the stroke. Example: size 64 gives r = 30.5 and c
        // = 32, so the stroke stays inside the box.
        var r = (size - Ring) / 2;
        var c = size / 2;
        // A full ring is drawn as an ellipse because an arc segment whose end equals its start
        // draws nothing.
        if (progress >= 1) return new EllipseGeometry { Center = new Point(c, c), RadiusX = r, RadiusY = r };
        var angle = progress * 2 * Math.PI;
        // Angles are measured clockwise from twelve o'clock. Example: progress 0.25 gives an angle
        // of π/2 and ends at (c + r, c), three o'clock.
        var end = new Point(c + r * Math.Sin(angle), c - r * Math.Cos(angle));
        var figure = new PathFigure { StartPoint = new Point(c, c - r), IsClosed = false };
        figure.Segments.Add(new ArcSegment
        {
            Point = end,
            Size = new Size(r, r),
            IsLargeArc = progress > 0.5,
            SweepDirection = SweepDirection.Clockwise,
        });
        var geometry = new PathGeometry();
        geometry.Figures.Add(figure);
        return geometry;
    }
}

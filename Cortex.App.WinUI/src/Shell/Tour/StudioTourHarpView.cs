/*
 * Draws the logo inside a canvas and repaints it from a time value. Every shape is created once in
 * the constructor, and each Show call asks BrilalinHarp.Frame for that moment's state, then sets
 * each shape's geometry, opacity and transform. The D outline and the strings are placed with the
 * frame's D matrix and the letters with their own Place matrix, each followed by a shared view
 * matrix that maps the logo's viewbox onto the canvas width.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Shapes;
using Path = Microsoft.UI.Xaml.Shapes.Path;
using Cortex.App.Shell.Studio.Tour;
using Cortex.App.Theme;

namespace Cortex.App.Shell.Tour;

/// <summary>
/// The Brilalin harp mark drawn into a card: the D filled and traced, its strings as lines, and the wordmark's
/// letters reforming, every shape on its authored coordinates transformed into the view.
/// Time drives the shapes and nothing else.
/// </summary>
public sealed class StudioTourHarpView : Canvas {
    // The logo's width-to-height ratio, for sizing it within a card.
    public static readonly double Aspect = BrilalinHarp.ViewBox.Item3 / BrilalinHarp.ViewBox.Item4;

    private readonly Path dFill;
    private readonly Path dLine;
    private readonly Path[] strings;
    private readonly Path[] letters;

    public StudioTourHarpView(Brush ink) {
        IsHitTestVisible = false;
        // In path markup "F0" selects the EvenOdd fill rule, so inner contours of the D's outline
        // cut holes instead of filling solid.
        dFill = Add(new Path { Data = Parse("F0 " + BrilalinHarp.Wordmark[0]), Fill = ink });
        dLine = Add(new Path {
            Stroke = ink,
            StrokeThickness = 1.6,
            StrokeLineJoin = PenLineJoin.Round,
        });
        // Two stroke slots are all Show can use; a frame with more strings leaves the extras
        // undrawn.
        strings = [Add(String(ink)), Add(String(ink))];
        // Letter paths follow the wordmark entries after the D, so letters[i] holds Wordmark[i +
        // 1], which is why Show indexes them by letter.Index - 1.
        letters = BrilalinHarp.Wordmark.Skip(1).Select(data => Add(new Path {
            Data = Parse(data),
            Fill = ink,
            Opacity = 0,
        })).ToArray();
        // Raw removes the drawing from the automation tree, so only the enclosing card's name is
        // announced.
        AutomationProperties.SetAccessibilityView(this, AccessibilityView.Raw);
    }

    private T Add<T>(T child) where T : UIElement {
        Children.Add(child);
        return child;
    }

    private static Path String(Brush ink) =>
        new() {
            Stroke = ink,
            StrokeStartLineCap = PenLineCap.Round,
            StrokeEndLineCap = PenLineCap.Round,
            StrokeLineJoin = PenLineJoin.Round,
            Visibility = Visibility.Collapsed,
        };

    private static Geometry Parse(string data) =>
        (Geometry)XamlBindingHelper.ConvertValue(typeof(Geometry), data);

    /// <summary>
    /// Matrix3x2 keeps its translation in M31 and M32, which become OffsetX and OffsetY.
    /// </summary>
    private static MatrixTransform Transform(Matrix3x2 m) => new() {
        Matrix = new Matrix {
            M11 = m.M11, M12 = m.M12, M21 = m.M21, M22 = m.M22, OffsetX = m.M31, OffsetY = m.M32,
        },
    };

    private static PathGeometry Lines(IReadOnlyList<IReadOnlyList<Vector2>> lines) {
        var geometry = new PathGeometry();
        foreach (var line in lines) {
            // A line needs a start point and at least one more point to form a segment, so shorter
            // lines are skipped.
            if (line.Count < 2) {
                continue;
            }
            var figure = new PathFigure {
                StartPoint = new global::Windows.Foundation.Point(line[0].X, line[0].Y),
                IsClosed = false,
                IsFilled = false,
            };
            var segment = new PolyLineSegment();
            for (var i = 1; i < line.Count; i++) {
                segment.Points.Add(new global::Windows.Foundation.Point(line[i].X, line[i].Y));
            }
            figure.Segments.Add(segment);
            geometry.Figures.Add(figure);
        }
        return geometry;
    }

    public void Show(double t) {
        // Before layout ActualWidth is 0, so the assigned Width is used; a NaN Width fails the
        // positive test below and nothing is drawn.
        var width = ActualWidth > 0 ? ActualWidth : Width;
        if (!(width > 0)) {
            return;
        }
        // Matrix3x2 uses row vectors, so frame.D * view applies D first, then view. For example, a
        // viewbox 200 wide drawn 400 wide scales by 2, and a point 10 right and 5 below the
        // viewbox origin lands at (20, 10).
        var view = Matrix3x2.CreateTranslation((float)-BrilalinHarp.ViewBox.Item1, (float)-BrilalinHarp.ViewBox.Item2) *
                   Matrix3x2.CreateScale((float)(width / BrilalinHarp.ViewBox.Item3));
        var frame = BrilalinHarp.Frame(t);
        dFill.RenderTransform = Transform(frame.D * view);
        dFill.Opacity = frame.DFill;
        dLine.RenderTransform = Transform(frame.D * view);
        dLine.Opacity = frame.DLine;
        dLine.Data = Lines(frame.DTrace);
        for (var i = 0; i < strings.Length; i++) {
            var line = i < frame.Strings.Count ? frame.Strings[i] : null;
            strings[i].Visibility = line == null ? Visibility.Collapsed : Visibility.Visible;
            if (line != null) {
                strings[i].Data = Lines([line.Points]);
                strings[i].RenderTransform = Transform(frame.D * view);
                strings[i].Opacity = line.Opacity;
                strings[i].StrokeThickness = line.Width;
            }
        }
        // All letters are hidden first, so any letter missing from this frame stays invisible
        // rather than keeping its last opacity.
        foreach (var letter in letters) {
            letter.Opacity = 0;
        }
        foreach (var letter in frame.Letters) {
            var path = letters[letter.Index - 1];
            path.RenderTransform = Transform(letter.Place * view);
            path.Opacity = letter.Opacity;
        }
    }
}

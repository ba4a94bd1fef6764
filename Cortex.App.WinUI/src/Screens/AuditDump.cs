/*
 * Writes a JSON description of everything laid out under a root element, so it can be read next to
 * a screenshot of the same window. Write walks the visual tree depth-first and gives each drawn
 * element a row with an id, its parent's id, its bounds and its effective opacity. Describe fills
 * each row: shared geometry first, then fields picked by the element's type. Font, Box and Color
 * keep the key names and value formats the same across types. On tells callers whether an output
 * path has been given.
 */
using System.Text.Json;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Cortex.App.Theme;
using Primitives = Microsoft.UI.Xaml.Controls.Primitives;
using UiFontWeight = global::Windows.UI.Text.FontWeight;
using UiRect = global::Windows.Foundation.Rect;

namespace Cortex.App.Screens;

/// Writes the laid-out page beside the image, when CORTEX_SCREENS_AUDIT names the file.
/// The image answers how a screen looks; this answers what each mark is — what it says, where
/// it sits, what font and colour carry it — in the same window and at the same scale, so
/// reading the two says what needs correcting before an eye will name it. Off unless asked.
public static class AuditDump
{
	public const string Variable = "CORTEX_SCREENS_AUDIT";
	/// <summary>
	/// True only when the variable is set to a non-empty value; its value is the path to pass to
	/// Write.
	/// </summary>
	public static bool On => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(Variable));

	public static void Write(FrameworkElement root, string path)
	{
		var rows = new List<Dictionary<string, object?>>();
		var next = 0;
		// here starts as the parent's id, so children of an unrecorded node (a
		// non-FrameworkElement, a zero-size element or a fully transparent one) point to the
		// nearest recorded ancestor. Opacity multiplies down the tree: a 0.5 panel holding a 0.4
		// text block records 0.2.
		void Walk(DependencyObject node, int parent, double opacity)
		{
			var here = parent;
			if (node is FrameworkElement element)
			{
				// Returning before the child loop drops the whole collapsed subtree, not just this
				// element.
				if (element.Visibility is Visibility.Collapsed) return;
				opacity *= element.Opacity;
				if (element.ActualWidth > 0 && element.ActualHeight > 0 && opacity > 0)
				{
					// Ids follow pre-order visit order, so a parent's id is always lower than its
					// children's.
					here = next++;
					rows.Add(Describe(element, root, here, parent, opacity));
				}
			}
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
				Walk(VisualTreeHelper.GetChild(node, i), here, opacity);
		}
		// Starting at parent -1 marks the root row, if the root is recorded, as having no parent.
		Walk(root, -1, 1);
		var dump = new Dictionary<string, object?>
		{
			["width"] = root.ActualWidth,
			["height"] = root.ActualHeight,
			["scale"] = root.XamlRoot?.RasterizationScale ?? 1,
			["textScale"] = AppearanceManager.TextScale,
			["theme"] = AppearanceManager.Theme.ToString(),
			["elements"] = rows,
		};
		File.WriteAllText(path, JsonSerializer.Serialize(dump));
	}

	static Dictionary<string, object?> Describe(FrameworkElement element, FrameworkElement root, int id, int parent, double opacity)
	{
		// Bounds are in the root's coordinates and layout units; the rasterization scale in the
		// header converts them to image pixels.
		var at = element.TransformToVisual(root).TransformBounds(new UiRect(0, 0, element.ActualWidth, element.ActualHeight));
		var row = new Dictionary<string, object?>
		{
			["id"] = id,
			["parent"] = parent,
			["type"] = element.GetType().Name,
			["x"] = Math.Round(at.X, 2),
			["y"] = Math.Round(at.Y, 2),
			["w"] = Math.Round(at.Width, 2),
			["h"] = Math.Round(at.Height, 2),
			["opacity"] = Math.Round(opacity, 3),
		};
		if (!string.IsNullOrEmpty(element.Name)) row["name"] = element.Name;
		var label = AutomationProperties.GetName(element);
		if (!string.IsNullOrEmpty(label)) row["label"] = label;
		if (element.Margin != default) row["margin"] = Edges(element.Margin);

		// The first matching case wins, so order matters. FontIcon comes before IconElement,
		// ScrollViewer before Control, and StackPanel and Grid before Panel. Each of these is a
		// subtype of the later case and would otherwise lose its specific fields.
		switch (element)
		{
			case TextBlock text:
				row["text"] = text.Text;
				Font(row, text.FontSize, text.FontWeight, text.FontFamily, text.Foreground);
				row["lineHeight"] = text.LineHeight;
				row["tracking"] = text.CharacterSpacing;
				// The framework's own trimming flag is OR'd with Clipped, which catches
				// single-line overflow that has no trimming set.
				row["trimmed"] = text.IsTextTrimmed || Clipped(text);
				row["wraps"] = text.TextWrapping != TextWrapping.NoWrap;
				break;
			case RichTextBlock rich:
				// Only Paragraph blocks and their Run inlines count; other inlines add an empty
				// string, and paragraphs are joined by newlines.
				row["text"] = string.Join("\n", rich.Blocks.OfType<Paragraph>()
					.Select(p => string.Concat(p.Inlines.Select(i => i is Run r ? r.Text : ""))));
				Font(row, rich.FontSize, rich.FontWeight, rich.FontFamily, rich.Foreground);
				row["lineHeight"] = rich.LineHeight;
				row["trimmed"] = rich.IsTextTrimmed;
				row["wraps"] = true;
				break;
			case FontIcon icon:
				row["icon"] = true;
				Font(row, icon.FontSize, icon.FontWeight, icon.FontFamily, icon.Foreground);
				break;
			case IconElement glyph:
				row["icon"] = true;
				row["fg"] = Color(glyph.Foreground);
				break;
			case Shape shape:
				row["fill"] = Color(shape.Fill);
				row["stroke"] = Color(shape.Stroke);
				row["strokeThickness"] = shape.StrokeThickness;
				break;
			case Border border:
				Box(row, border.Background, border.BorderBrush, border.BorderThickness, border.CornerRadius, border.Padding);
				break;
			case ScrollViewer scroller:
				row["scrollableWidth"] = Math.Round(scroller.ScrollableWidth, 2);
				row["scrollableHeight"] = Math.Round(scroller.ScrollableHeight, 2);
				row["extentWidth"] = Math.Round(scroller.ExtentWidth, 2);
				row["viewportWidth"] = Math.Round(scroller.ViewportWidth, 2);
				// The scroll axis the style sets, which the frame alone does not say.
				row["horizontalScroll"] = scroller.HorizontalScrollBarVisibility.ToString();
				break;
			case Control control:
				row["interactive"] = Interactive(control);
				row["enabled"] = control.IsEnabled;
				Box(row, control.Background, control.BorderBrush, control.BorderThickness, control.CornerRadius, control.Padding);
				Font(row, control.FontSize, control.FontWeight, control.FontFamily, control.Foreground);
				// What the control is set to, for toggles and switches.
				if (control is Primitives.ToggleButton toggle && toggle.IsChecked == true
				    || control is ToggleSwitch slider && slider.IsOn) row["checked"] = true;
				// A field's text, or its placeholder when it is empty.
				if (control is TextBox field)
					row["text"] = string.IsNullOrEmpty(field.Text) ? field.PlaceholderText : field.Text;
				break;
			case StackPanel stack:
				Box(row, stack.Background, stack.BorderBrush, stack.BorderThickness, stack.CornerRadius, stack.Padding);
				row["spacing"] = stack.Spacing;
				row["orientation"] = stack.Orientation.ToString();
				break;
			case Grid grid:
				Box(row, grid.Background, grid.BorderBrush, grid.BorderThickness, grid.CornerRadius, grid.Padding);
				row["rowSpacing"] = grid.RowSpacing;
				row["columnSpacing"] = grid.ColumnSpacing;
				break;
			case Panel panel:
				row["bg"] = Color(panel.Background);
				break;
		}
		return row;
	}

	/// <summary>
	/// A control counts as interactive only if it is one of these listed types or a subtype of one.
	/// </summary>
	static bool Interactive(Control control) => control is Primitives.ButtonBase or ToggleSwitch or TextBox or PasswordBox
		or RichEditBox or ComboBox or Slider or Primitives.SelectorItem or AutoSuggestBox or NumberBox or RatingControl or ColorPicker;

	// A TextBlock that wraps counts as fitting: only a single line that cannot be shown in
	// full is trouble, and only that is worth a field in the audit.
	static bool Clipped(TextBlock text)
	{
		// Wrapping text, text with trimming set (reported by IsTextTrimmed) and empty text are
		// never reported here.
		if (text.TextWrapping is not TextWrapping.NoWrap || text.TextTrimming is not TextTrimming.None
			|| string.IsNullOrEmpty(text.Text)) return false;
		var measure = new TextBlock
		{
			Text = text.Text, FontSize = text.FontSize, FontWeight = text.FontWeight,
			FontFamily = text.FontFamily, FontStyle = text.FontStyle,
			CharacterSpacing = text.CharacterSpacing, TextWrapping = TextWrapping.NoWrap,
		};
		// An unbounded measure gives the text's natural single-line width. The 1-unit slack
		// absorbs rounding: a natural width of 120.6 in 120 passes, while 121.5 counts as clipped.
		measure.Measure(new global::Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
		return measure.DesiredSize.Width > text.ActualWidth + 1;
	}

	static void Font(Dictionary<string, object?> row, double size, UiFontWeight weight, FontFamily family, Brush foreground)
	{
		row["size"] = size;
		row["weight"] = weight.Weight;
		// Keeps only what follows the last '#': "file.ttf#Family" gives "Family". With no '#', the
		// index is -1 + 1 = 0, so the whole source is kept.
		row["font"] = family?.Source is { } source ? source[(source.LastIndexOf('#') + 1)..] : null;
		row["fg"] = Color(foreground);
	}

	static void Box(Dictionary<string, object?> row, Brush? background, Brush? border, Thickness thickness,
		CornerRadius radius, Thickness padding)
	{
		row["bg"] = Color(background);
		// Border colour and width are written only when some side is non-zero. Width is the widest
		// side, so sides of 1, 0, 1, 2 give 2.
		if (thickness != default)
		{
			row["border"] = Color(border);
			row["borderThickness"] = Math.Max(Math.Max(thickness.Left, thickness.Right),
				Math.Max(thickness.Top, thickness.Bottom));
		}
		if (radius != default)
			row["radius"] = Math.Max(Math.Max(radius.TopLeft, radius.TopRight),
				Math.Max(radius.BottomLeft, radius.BottomRight));
		if (padding != default) row["padding"] = Edges(padding);
	}

	/// <summary>
	/// Order is left, top, right, bottom.
	/// </summary>
	static double[] Edges(Thickness thickness) => [thickness.Left, thickness.Top, thickness.Right, thickness.Bottom];

	/// <summary>
	/// A solid brush becomes #AARRGGBB, with its alpha scaled by the brush opacity: A=255 at
	/// opacity 0.5 gives 127.5, which rounds to 128 (80). A null brush gives null, a gradient gives
	/// "gradient", and any other brush gives its type name.
	/// </summary>
	static string? Color(Brush? brush) => brush is SolidColorBrush { } solid
		? $"#{(byte)Math.Round(solid.Color.A * Math.Clamp(solid.Opacity, 0, 1)):X2}{solid.Color.R:X2}{solid.Color.G:X2}{solid.Color.B:X2}"
		: brush is null ? null : brush is GradientBrush ? "gradient" : brush.GetType().Name;
}

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Windows.ApplicationModel.DataTransfer;

namespace Cortex.App.Call;

/// <summary>
/// Copies a line (its <see cref="Text"/>, or what <see cref="Source"/> gives) to the clipboard and
/// shows a check for a moment after.
/// </summary>
public sealed class CallCopyButton : Button
{
    private const string CopyGlyph = "\uE8C8";
    private const string CopiedGlyph = "\uE73E";
    private static readonly TimeSpan CopiedFor = TimeSpan.FromSeconds(2);

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(CallCopyButton), new PropertyMetadata(null));

    private readonly TextBlock glyph = new() { Text = CopyGlyph, FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Segoe Fluent Icons") };
    private readonly DispatcherTimer reset = new() { Interval = CopiedFor };
    private string label = "Copy";

    public CallCopyButton()
    {
        Content = glyph;
        Label = label;
        Click += OnClick;
        reset.Tick += (_, _) =>
        {
            reset.Stop();
            SetCopied(false);
        };
    }

    /// <summary>The line to copy when no <see cref="Source"/> is set.</summary>
    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>The tip and accessible name.</summary>
    public string Label
    {
        get => label;
        set
        {
            label = value;
            ToolTipService.SetToolTip(this, value);
            AutomationProperties.SetName(this, value);
        }
    }

    /// <summary>Reads the text at the moment of the click, for a whole transcript.</summary>
    public Func<string>? Source { get; set; }

    public bool IsCopied { get; private set; }

    /// <summary>Raised when the copied state starts and when it ends.</summary>
    public event Action<bool>? CopiedChanged;

    private void OnClick(object sender, RoutedEventArgs e)
    {
        var text = Source?.Invoke() ?? Text;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        var package = new DataPackage();
        package.SetText(text);
        Clipboard.SetContent(package);
        SetCopied(true);
        reset.Stop();
        reset.Start();
    }

    private void SetCopied(bool copied)
    {
        IsCopied = copied;
        glyph.Text = copied ? CopiedGlyph : CopyGlyph;
        CopiedChanged?.Invoke(copied);
    }
}

using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>The translation's live captions above the transcript: the language, the line, and what was heard.</summary>
public sealed partial class TranslateCaptionsPanel : UserControl
{
    public static readonly DependencyProperty CallProperty = DependencyProperty.Register(
        nameof(Call), typeof(CallViewModel), typeof(TranslateCaptionsPanel),
        new PropertyMetadata(null, (d, e) => ((TranslateCaptionsPanel)d).Root.DataContext = e.NewValue));

    public TranslateCaptionsPanel() => InitializeComponent();

    public CallViewModel? Call
    {
        get => (CallViewModel?)GetValue(CallProperty);
        set => SetValue(CallProperty, value);
    }
}

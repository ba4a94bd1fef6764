using Cortex.App.ViewModels;
using ResultLinkRef = Cortex.Core.Voice.ResultLinkRef;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A turn's result link: what was said about it, then the link itself, opened through the call.</summary>
public sealed partial class ResultLinkCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(ResultLinkCardView),
        new PropertyMetadata(null, (d, _) => ((ResultLinkCardView)d).Reflect()));

    public ResultLinkCardView()
    {
        InitializeComponent();
        Open.Click += (_, _) =>
        {
            if (Link is { } link)
            {
                CallLinks.Open(link.Url);
            }
        };
    }

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    public ResultLinkRef? Link => Entry?.Payload as ResultLinkRef;

    /// <summary>The turn's own words about the link.</summary>
    public string Spoken => Entry?.Text ?? "";

    /// <summary>The link's site, as the card shows it.</summary>
    public string Address => Link?.Url.Host ?? "";

    private void Reflect()
    {
        Root.DataContext = Link;
        SpokenLine.Text = Spoken;
        AddressLine.Text = Address;
    }
}

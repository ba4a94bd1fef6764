using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>
/// The call's transcript region: its scroller, the stack it scrolls, the rows, the top fade and the
/// catch-up chip, held together. The fade shows only once lines have scrolled under it.
/// </summary>
public sealed class TranscriptViewport
{
    private readonly ScrollViewer scroll;
    private readonly CallFade fade;

    public TranscriptViewport(ScrollViewer scroll, StackPanel stack, ItemsControl rows, CallFade fade,
        Button catchUp, CallViewModel viewModel)
    {
        this.scroll = scroll;
        this.fade = fade;
        Follow = new TranscriptFollow(scroll, catchUp);
        // A grown stack (a longer line, a new card) is an arrival too.
        stack.SizeChanged += (_, _) => Follow.Arrived(false);
        scroll.ViewChanged += (_, _) => ReflectFade();
        ReflectFade();
    }

    public TranscriptFollow Follow { get; }

    private void ReflectFade() => fade.Visibility = scroll.VerticalOffset > 0 ? Visibility.Visible : Visibility.Collapsed;
}

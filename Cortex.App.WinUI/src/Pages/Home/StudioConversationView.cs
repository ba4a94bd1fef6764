/*
 * Shows a fixed invitation to talk to the assistant: a headline over a dimmed, wrapped line of
 * explanation. It binds to no data and has no behaviour of its own.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Home;

/// Home's face in Studio while there is no conversation: the invitation to talk to the assistant.
public sealed class StudioConversationView : UserControl
{
    public StudioConversationView()
    {
        // The 480 limit and the centring keep the text a narrow column in the middle of a wide
        // window, and the second line wraps within that width.
        Content = new StackPanel
        {
            Spacing = 8,
            MaxWidth = 480,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Children =
            {
                new TextBlock { Text = "Talk to the assistant", FontSize = 24, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, HorizontalAlignment = HorizontalAlignment.Center },
                new TextBlock
                {
                    Text = "Ask a question, set a reminder, catch up on your day — just start talking and the assistant handles the rest.",
                    TextWrapping = TextWrapping.WrapWholeWords,
                    TextAlignment = TextAlignment.Center,
                    Opacity = 0.7,
                },
            },
        };
    }
}

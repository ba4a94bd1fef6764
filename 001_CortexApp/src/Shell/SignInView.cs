using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Shell;

/// <summary>The sign-in door the shell lays over its pages while no one is signed in.</summary>
public sealed class SignInView : UserControl
{
    public SignInView(SignInViewModel viewModel)
    {
        ViewModel = viewModel;
        Content = new Grid
        {
            Background = Application.Current.Resources.TryGetValue("ApplicationPageBackgroundThemeBrush", out var page) && page is Brush opaque
                ? opaque
                : new SolidColorBrush(Microsoft.UI.Colors.White),
            Children =
            {
                new StackPanel
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Spacing = 8,
                    Children =
                    {
                        new TextBlock { Text = "Welcome to Cortex", FontSize = 28, HorizontalAlignment = HorizontalAlignment.Center },
                        new TextBlock { Text = "Sign in to continue.", HorizontalAlignment = HorizontalAlignment.Center },
                    },
                },
            },
        };
    }

    public SignInViewModel ViewModel { get; }
}

using System.ComponentModel;
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// <summary>
/// The Studio window's content: the destinations down the side, the page of the one chosen, and over
/// them the sign-in door or a cover (the call, the notes, the booth) while the shell shows one.
/// </summary>
public sealed class ShellView : UserControl
{
    private readonly Func<ShellDestination, FrameworkElement?> page;
    private readonly Func<ShellCover, FrameworkElement?> cover;
    private readonly FrameworkElement signIn;
    private readonly ContentControl pageHost = new()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch,
        VerticalContentAlignment = VerticalAlignment.Stretch,
        IsTabStop = false,
    };
    private readonly ContentControl coverHost = new()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch,
        VerticalContentAlignment = VerticalAlignment.Stretch,
        IsTabStop = false,
        Visibility = Visibility.Collapsed,
    };
    private readonly TextBlock displayName = new() { Margin = new Thickness(12, 8, 12, 12), TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock recentBadge = new() { Margin = new Thickness(8, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
    private bool detached;

    public ShellView(ShellViewModel shell, Func<ShellDestination, FrameworkElement?> page, SignInView signIn,
        Func<ShellCover, FrameworkElement?> cover)
    {
        Shell = shell;
        this.page = page;
        this.cover = cover;
        this.signIn = signIn;

        var rail = new StackPanel { Width = 200, Padding = new Thickness(8) };
        rail.Children.Add(Destination("Home", ShellDestination.Home));
        var recent = Destination("Recent", ShellDestination.Recent);
        recent.Content = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Children = { new TextBlock { Text = "Recent" }, recentBadge },
        };
        rail.Children.Add(recent);
        rail.Children.Add(Destination("Search", ShellDestination.Search));
        rail.Children.Add(Destination("Past runs", ShellDestination.History));
        rail.Children.Add(Destination("Desktop control", ShellDestination.Desktop));
        rail.Children.Add(Destination("Personalize", ShellDestination.Settings));
        rail.Children.Add(new Button
        {
            Content = "Talk to Cortex",
            Command = shell.StartConversationCommand,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            Margin = new Thickness(0, 16, 0, 0),
        });
        rail.Children.Add(displayName);

        var root = new Grid();
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        root.Children.Add(rail);
        var content = new Grid();
        content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        content.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        content.Children.Add(UpdateBar);
        Grid.SetRow(pageHost, 1);
        content.Children.Add(pageHost);
        Grid.SetColumn(content, 1);
        root.Children.Add(content);
        Grid.SetColumnSpan(coverHost, 2);
        root.Children.Add(coverHost);
        Grid.SetColumnSpan(signIn, 2);
        root.Children.Add(signIn);
        Content = root;

        shell.PropertyChanged += OnShellChanged;
        ReflectPage();
        ReflectCover();
        ReflectSignIn();
        ReflectAccount();
    }

    public ShellViewModel Shell { get; }

    /// <summary>The update banner above the page.</summary>
    public UpdateBanner UpdateBar { get; } = new();

    /// <summary>
    /// Lets go of the shell and of the pages and cover it shows, so a new ShellView can take them.
    /// </summary>
    public void Detach()
    {
        if (detached)
        {
            return;
        }
        detached = true;
        Shell.PropertyChanged -= OnShellChanged;
        pageHost.Content = null;
        coverHost.Content = null;
    }

    private Button Destination(string title, ShellDestination destination) => new()
    {
        Content = title,
        Command = Shell.NavigateCommand,
        CommandParameter = destination,
        HorizontalAlignment = HorizontalAlignment.Stretch,
        HorizontalContentAlignment = HorizontalAlignment.Left,
        Margin = new Thickness(0, 0, 0, 4),
    };

    private void OnShellChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (!DispatcherQueue.HasThreadAccess)
        {
            DispatcherQueue.TryEnqueue(() => OnShellChanged(sender, e));
            return;
        }
        var all = string.IsNullOrEmpty(e.PropertyName);
        if (all || e.PropertyName is nameof(ShellViewModel.Destination) or nameof(ShellViewModel.Detail))
        {
            ReflectPage();
        }
        if (all || e.PropertyName is nameof(ShellViewModel.Cover))
        {
            ReflectCover();
        }
        if (all || e.PropertyName is nameof(ShellViewModel.ShowsSignIn))
        {
            ReflectSignIn();
        }
        if (all || e.PropertyName is nameof(ShellViewModel.DisplayName) or nameof(ShellViewModel.PendingCount))
        {
            ReflectAccount();
        }
    }

    private void ReflectPage()
    {
        if (detached)
        {
            return;
        }
        var shown = page(Shell.Destination);
        if (!ReferenceEquals(pageHost.Content, shown))
        {
            pageHost.Content = shown;
        }
    }

    private void ReflectCover()
    {
        if (detached)
        {
            return;
        }
        var shown = Shell.Cover == ShellCover.None ? null : cover(Shell.Cover);
        if (!ReferenceEquals(coverHost.Content, shown))
        {
            coverHost.Content = shown;
        }
        coverHost.Visibility = shown is null ? Visibility.Collapsed : Visibility.Visible;
    }

    private void ReflectSignIn() =>
        signIn.Visibility = Shell.ShowsSignIn ? Visibility.Visible : Visibility.Collapsed;

    private void ReflectAccount()
    {
        displayName.Text = Shell.DisplayName;
        recentBadge.Text = Shell.HasRecentBadge ? Shell.RecentBadge : "";
    }
}

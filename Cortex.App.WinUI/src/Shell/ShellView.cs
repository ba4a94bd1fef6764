using System.ComponentModel;
using Cortex.App.Pages.Personalize;
using Cortex.App.Shell.Studio;
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// <summary>
/// The Studio window's content: the Studio rail down the side, the top bar, the update and offline banners, the
/// notice of an event that refused to start, the sign-out question and the page of the destination chosen, and over
/// them the sign-in door or
/// a cover (the call, the notes, the booth) while the shell shows one.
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
    private bool detached;

    public ShellView(ShellViewModel shell, Func<ShellDestination, FrameworkElement?> page, SignInView signIn,
        Func<ShellCover, FrameworkElement?> cover)
    {
        Shell = shell;
        this.page = page;
        this.cover = cover;
        this.signIn = signIn;
        TopBar = new StudioTopBar(shell.StudioBar);

        // The rail takes the width its spring reports, open or compact, and the page column the rest.
        Rail.RailMoved += () => Rail.Width = Rail.RailWidth;
        Rail.Attach(shell, shell.Studio);

        var root = new Grid();
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        root.Children.Add(Rail);
        var content = new Grid();
        var bars = new FrameworkElement[] { TopBar, UpdateBar, OfflineBar, EventRefusedBar, SignOutBar };
        foreach (var bar in bars)
        {
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(bar, content.Children.Count);
            content.Children.Add(bar);
        }
        content.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        Grid.SetRow(pageHost, bars.Length);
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
        ReflectOfflineBanner();
        EventRefusedBar.ActionButton = new Button { Content = StudioText.SettingsGroup, Command = shell.FixEventRefusedCommand };
        EventRefusedBar.CloseButtonCommand = shell.DismissEventRefusedCommand;
        ReflectEventRefused();
        var answers = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        answers.Children.Add(new Button { Content = PersonalizeText.SignOut, Command = shell.ConfirmSignOutCommand });
        answers.Children.Add(new Button { Content = PersonalizeText.Cancel, Command = shell.CancelSignOutCommand });
        SignOutBar.Content = answers;
        ReflectSignOut();
    }

    public ShellViewModel Shell { get; }

    /// <summary>The Studio rail down the window's left, over the shell's <see cref="ShellViewModel.Studio"/>.</summary>
    public StudioRail Rail { get; } = new();

    /// <summary>The Studio top bar above the page, over the shell's <see cref="ShellViewModel.StudioBar"/>.</summary>
    public StudioTopBar TopBar { get; }

    /// <summary>The update banner above the page.</summary>
    public UpdateBanner UpdateBar { get; } = new();

    /// <summary>The offline banner above the page, over the shell's <see cref="ShellViewModel.OfflineBanner"/>.</summary>
    public OfflineBanner OfflineBar { get; } = new();

    /// <summary>The header's notice of an event that refused to start, with its fix and its dismissal.</summary>
    public InfoBar EventRefusedBar { get; } = new() { Severity = InfoBarSeverity.Warning };

    /// <summary>The rail's Sign out asks first: its confirm signs out, its cancel keeps the account.</summary>
    public InfoBar SignOutBar { get; } = new() { Title = PersonalizeText.SignOutConfirm, IsClosable = false };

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
        Rail.Detach();
        TopBar.Detach();
        pageHost.Content = null;
        coverHost.Content = null;
    }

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
        if (all || e.PropertyName is nameof(ShellViewModel.OfflineBanner))
        {
            ReflectOfflineBanner();
        }
        if (all || e.PropertyName is nameof(ShellViewModel.EventRefusedLine))
        {
            ReflectEventRefused();
        }
        if (all || e.PropertyName is nameof(ShellViewModel.IsConfirmingSignOut))
        {
            ReflectSignOut();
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

    private void ReflectEventRefused()
    {
        EventRefusedBar.Message = Shell.EventRefusedLine;
        EventRefusedBar.IsOpen = Shell.ShowsEventRefused;
    }

    private void ReflectSignOut() => SignOutBar.IsOpen = Shell.IsConfirmingSignOut;

    private void ReflectOfflineBanner()
    {
        if (!ReferenceEquals(OfflineBar.ViewModel, Shell.OfflineBanner))
        {
            OfflineBar.ViewModel = Shell.OfflineBanner;
        }
    }
}

using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Nodes;

using Cortex.App;
using Cortex.App.Browser;
using Cortex.App.Events;
using Cortex.App.Models;
using Cortex.App.Settings;
using Cortex.App.Shell;
using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.Wire;

using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Pages.Home;

/// <summary>
/// Home "outside studio" surface: suggested tasks, inspiration pool, recent & improve.
/// </summary>
public sealed partial class HomeView : UserControl
{
    private HomeViewModel _viewModel;
    private Action? _viewModelChanged;

    public HomeView(HomeViewModel viewModel)
    {
        // The handler set up by BindToViewModel uses named elements, which exist only after
        // InitializeComponent.
        InitializeComponent();
        BindToViewModel(viewModel);
    }

    public void BindToViewModel(HomeViewModel viewModel)
    {
        // Detach the previous handler first, or a rebind leaves the old view model still driving
        // this view. On the first bind from the constructor there is nothing to detach yet.
        if (_viewModel is not null)
            _viewModel.Changed -= _viewModelChanged;

        _viewModel = viewModel;
        // Kept in a field so the same delegate instance can be removed on the next rebind.
        _viewModelChanged = () =>
        {
            AssistantBar.Viewmodel.State = viewModel.Assistant;
            NeedsFolder?.UpdateLayout();
            ImproveSection?.UpdateLayout();
        };
        _viewModel.Changed += _viewModelChanged;
    }

    private void OnTab(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args)
    {
        AssistantBar.FocusPrompt();
        // Marked handled so Tab focuses the prompt instead of also moving focus onward.
        args.Handled = true;
    }

    private void OnCommandRowSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // All three tests use the same current width, so each bar feature switches at its own
        // breakpoint independently.
        AssistantBar.SetWidthClass(
            Breakpoints.Test(BreakpointSet.CommandAskAction, CommandRow.ActualWidth),
            Breakpoints.Test(BreakpointSet.CommandRecentOpen, CommandRow.ActualWidth),
            Breakpoints.Test(BreakpointSet.CommandAttachmentNames, CommandRow.ActualWidth));
        AssistantBar.UpdateLayout();
    }

    private void OnAutomationPeersRequested(object sender, AutomationPeersRequestedEventArgs e)
    {
        e.Automation = HomeAutomation.Page();
    }

    // ===== Inspiration pool (curated skill cards) ===========================

    public void FocusToggleSearch()
    {
        // The row must be visible before Focus is called, because a collapsed element cannot take
        // focus.
        SearchBarRow.Visibility = Visibility.Visible;
        // Cleared on every open, so the search always starts empty rather than showing the last
        // query.
        SearchBox.Text = "";
        SearchBox.Focus(FocusState.Programmatic);
    }
}

/// <summary>
/// Identity profile for the Home home skeleton (the accessibility tree, locate(1)
/// and UIA probe all read these). Per-chrome; never an agent interface.
/// </summary>
internal static class HomeAutomation
{
    /// <summary>The Home tab page itself (lower-camel id, composed structure path).</summary>
    public static UIProfile Page() => new(
        id: "home", name: "Home", kind: "section",
        summary: "Home: your agents, skills, suggested tasks and recent activity");

    public static UIProfile NeedsFolder() => new(
        id: "home.actionNeeded", name: "Needs you", kind: "section",
        summary: "Agent proposals waiting for review, approval or bulk actions");

    public static UIProfile Improve() => new(
        id: "home.improve", name: "Improve", kind: "section",
        summary: "Code review and trace analysis without skill discovery",
        actions: ["open", "focus", "scroll"]);

    public static UIProfile CommandRow() => new(
        id: "home.commandRow", name: "Ask Cortex command row", kind: "input",
        summary: "Top-of-Home command input and actions",
        actions: ["focus", "type", "clear", "dictate"]);

    /// <summary>
    /// Row ids extend their section's id, and nonOperablePath names that section, as in
    /// "home.improve.row" under "home.improve".
    /// </summary>
    public static UIProfile RecentRow() => new(
        id: "home.recent.row", name: "Home recent activity row", kind: "row",
        summary: "Select recent activity from Home",
        actions: ["open"], target: true, nonOperablePath: "home.recent",
        states: ["loaded", "selected", "focused"]);

    public static UIProfile ImproveRow() => new(
        id: "home.improve.row", name: "Home improve card row", kind: "row",
        summary: "Start review or analysis from Home Improve",
        actions: ["run"], target: true, nonOperablePath: "home.improve",
        states: ["loaded", "focused"]);

    public static UIProfile NeedsRow() => new(
        id: "home.actionNeeded.row", name: "Home agent proposal row", kind: "row",
        summary: "Act on a pending Home agent proposal",
        actions: ["setArkRole", "view", "view.url", "open.url"], target: true,
        nonOperablePath: "home.actionNeeded",
        states: ["loaded", "selected", "focused"]);
}

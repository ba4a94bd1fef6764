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

        // The XAML's x:Bind paths read ViewModel, so it takes the given view model too, and the
        // bindings read it again.
        _viewModel = ViewModel = viewModel;
        Bindings.Update();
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

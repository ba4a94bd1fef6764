/*
 * Offline settings control that passes user actions to its view model. The constructor stores the
 * view model, builds the XAML, trims the column margin inside the settings tree and ties the view
 * model's lifetime to the view. Each button handler reads a sub-model and returns if it is null,
 * then either opens a picker or runs that sub-model's command.
 */
using Cortex.App;
using Cortex.App.Shared;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.Mcp;
using Cortex.App.Pages.Personalize.VoiceStyle;
using Cortex.App.Theme;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Settings;

public sealed partial class OfflineSettingsView : UserControl
{
    public OfflineSettingsViewModel ViewModel { get; }

    /// Whether this view sits inside the settings tree; the title is hidden then.
    public bool InTree { get; }

    public OfflineSettingsView(OfflineSettingsViewModel viewModel, bool inTree = false)
    {
        ViewModel = viewModel;
        InTree = inTree;
        // Builds the XAML tree. Column can only be used after this call, so the margin change must
        // come after it.
        InitializeComponent();

        // Inside the settings tree the column drops its own margin.
        if (inTree)
        {
            Column.Margin = new Thickness(0);
        }

        // The view model is held for as long as this view is shown.
        PersonalizeScreens.HoldWhileShown(this, viewModel);
    }

    /// <summary>
    /// If Model is null, nothing is set. An argument that is not a ChoiceOption throws on the cast.
    /// </summary>
    void OnOfflineModel(object sender, object model) => ViewModel.Model?.Selected = (ChoiceOption)model;

    void OnServerAction(object sender, RoutedEventArgs e)
    {
        SpeechServerSetupViewModel? server = ViewModel.ServerSetup;
        if (server is null)
        {
            return;
        }

        // For a given click, either the file picker opens or the command runs, never both.
        if (server.ActionPicksFiles)
        {
            OnThisPcPickers.AddFilesAsync(this, server);
        }
        else
        {
            server.ActionCommand.Execute(null);
        }
    }

    void OnRuntimeAction(object sender, RoutedEventArgs e)
    {
        VoiceRuntimeViewModel? runtime = ViewModel.Runtime;
        if (runtime is null)
        {
            return;
        }

        if (runtime.ActionPicksFolder)
        {
            OnThisPcPickers.ChooseRuntimeAsync(this, runtime);
        }
        else
        {
            runtime.ActionCommand.Execute(null);
        }
    }

    void OnBrowseRestartScript(object sender, RoutedEventArgs e)
    {
        PhotoBoothEventSettingsViewModel? booth = ViewModel.PhotoBoothEvent;
        if (booth is not null)
        {
            SpeechServerPicker.PickRestartScriptAsync(XamlRoot, booth);
        }
    }
}

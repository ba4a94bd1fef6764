/*
 * Backs a developer settings panel: it keeps the leaf page model and that page's main model, cast
 * to AI tools, for binding. Its click handlers pick a thinking model, swap the speech server's
 * license or model files, open the server screen or choose a runtime.
 */
using System.Threading.Tasks;
using Cortex.App.Pages.Personalize.AITools;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Settings;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;

namespace Cortex.App.Pages.Personalize.Leaves;

public sealed partial class DeveloperLeaf : UserControl
{
    public DeveloperLeaf(PersonalizeLeafPageViewModel page)
    {
        Page = page;
        // The cast throws if the page's main model is not an AIToolsViewModel.
        Tools = (AIToolsViewModel)page.Main;
        InitializeComponent();
    }

    public PersonalizeLeafPageViewModel Page { get; }
    public AIToolsViewModel Tools { get; }
    public SpeechServerSetupViewModel? Files => Tools.SpeechServer;

    private void OnThinkingModel(object? sender, object model) =>
        Tools.SelectedThinkingModel = (VoiceStyle.ChoiceOption)model;

    private void OnReplaceLicense(object sender, RoutedEventArgs e) =>
        _ = ReplaceAsync(SpeechServerPick.License);

    private void OnReplaceModels(object sender, RoutedEventArgs e) =>
        _ = ReplaceAsync(SpeechServerPick.Models);

    private async Task ReplaceAsync(SpeechServerPick what)
    {
        // The && short-circuits, so with no speech server the picker never opens, and a null path
        // from the picker leaves the files unchanged.
        if (Files is { } files && await SpeechServerPicker.PickAsync(XamlRoot, what) is { } path)
            files.Replaced(what, path);
    }

    private void OnServer(object sender, RoutedEventArgs e) =>
        Page.Tree.OpenScreenCommand.Execute("server");

    private void OnChooseRuntime(object sender, RoutedEventArgs e)
    {
        // With no runtime the click does nothing; otherwise the chooser runs without being
        // awaited.
        if (Tools.Runtime is { } runtime)
            _ = OnThisPcPickers.ChooseRuntimeAsync(this, runtime);
    }
}

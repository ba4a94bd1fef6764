using Microsoft.UI.Xaml;
using WinRT.Interop;
using Windows.Storage.Pickers;

namespace Cortex.App.Settings;

/// The two things "On This PC" settings do that a form cannot: find a folder on the
/// disk, and show the two standard add-from-disk pickers in sequence.
internal static class OnThisPcPickers
{
    /// Open "Add files from disk": the binary first, its model folder
    /// second. Cancelling the first stops there.
    public static async Task AddFilesAsync(FrameworkElement from, SpeechServerSetupViewModel setup)
    {
        // Nothing is recorded until the binary pick returns a path, so cancelling it leaves the
        // setup unchanged.
        var file = await SpeechServerPicker.PickAsync(from.XamlRoot!, SpeechServerPick.Binary);
        if (file is null) return;
        setup.Picked(SpeechServerPick.Binary, file);

        var folder = await SpeechServerPicker.PickAsync(from.XamlRoot!, SpeechServerPick.Model);
        // Cancelling the model pick keeps the recorded binary, but PickedAll is never called.
        if (folder is null) return;
        setup.Picked(SpeechServerPick.Model, folder);
        setup.PickedAll();
    }

    /// Browse… on the voice runtime card: its own folder, not the speech server's.
    public static async Task ChooseRuntimeAsync(FrameworkElement from, VoiceRuntimeViewModel runtime)
    {
        var folder = await PickFolderAsync(from);
        if (folder is not null) await runtime.Picked(folder);
    }

    private static async Task<string?> PickFolderAsync(FrameworkElement from)
    {
        if (Window(from) is not { } window) return null;
        // A FolderPicker with an empty type filter fails when shown, so it always needs at least
        // one entry.
        var picker = new FolderPicker { FileTypeFilter = { "*" } };
        // Desktop WinUI pickers have no owner of their own and cannot open until they are tied to
        // a window handle.
        InitializeWithWindow.Initialize(picker, window);
        return (await picker.PickSingleFolderAsync())?.Path;
    }

    private static nint? Window(FrameworkElement from)
    {
        // An element not yet placed in a window has no island, and this returns null just as a
        // cancel does.
        var island = from.XamlRoot?.ContentIslandEnvironment;
        if (island is null) return null;
        return Microsoft.UI.Win32Interop.GetWindowFromWindowId(island.AppWindowId);
    }
}

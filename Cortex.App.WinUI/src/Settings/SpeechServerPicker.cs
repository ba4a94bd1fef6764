using Microsoft.UI.Xaml;
using WinRT.Interop;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace Cortex.App.Settings;

/// Asks the disk for what the speech server setup needs: a file for the binary,
/// a folder for anything else.
internal static class SpeechServerPicker
{
	/// Open the file or folder a pick means.
	///
	/// Null when the user takes the dialog back.
	public static async Task<string?> PickAsync(XamlRoot root, SpeechServerPick what)
	{
		// A detached root gives no window, and the caller sees null just as it does for a cancel.
		var island = root?.ContentIslandEnvironment;
		if (island is null) return null;
		if (what is SpeechServerPick.Binary)
		{
			// Only files ending in .dg are offered for the binary.
			var file = new FileOpenPicker { FileTypeFilter = { ".dg" } };
			InitializeWithWindow.Initialize(file, Microsoft.UI.Win32Interop.GetWindowFromWindowId(island.AppWindowId));
			return (await file.PickSingleFileAsync())?.Path;
		}
		// Every pick other than Binary is a folder.
		var picker = new FolderPicker { FileTypeFilter = { "*" } };
		InitializeWithWindow.Initialize(picker, Microsoft.UI.Win32Interop.GetWindowFromWindowId(island.AppWindowId));
		return (await picker.PickSingleFolderAsync())?.Path;
	}

	/// Choose the come-home script without making the page know about WinRT pickers.
	public static async Task PickRestartScriptAsync(XamlRoot root, PhotoBoothEventSettingsViewModel booth)
	{
		var island = root?.ContentIslandEnvironment;
		// With no window nothing opens, and the script setting stays as it was.
		if (island is null) return;
		var picker = new FileOpenPicker { FileTypeFilter = { ".ps1" } };
		InitializeWithWindow.Initialize(picker, Microsoft.UI.Win32Interop.GetWindowFromWindowId(island.AppWindowId));
		var file = await picker.PickSingleFileAsync();
		// Cancelling leaves RestartScript untouched.
		if (file is not null) booth.RestartScript = file.Path;
	}
}

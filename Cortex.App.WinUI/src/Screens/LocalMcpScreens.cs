using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Cortex.App.Pages.Personalize.Mcp;

namespace Cortex.App.Screens;

/// The screens of starting a computer-local connection, which live on a dialog no page
/// can reach: the list, and the filesystem form that is its most-used preset. A dialog is a
/// popup, outside every visual tree, so the walk has to start at the connections page and
/// descend into the section it owns.
internal static class LocalMcpScreens
{
	/// The screen kind this class shows.
	public const string Kind = "local-mcp";

	/// Open the state's screen on the LocalMcpViewModel that renders the section.
	public static async Task<string?> ShowAsync(string state, FrameworkElement root)
	{
		// The result is an error message. Null means the screen was opened.
		if (state is not ("presets" or "filesystem"))
			return $"unknown local-mcp state '{state}' (presets, filesystem)";
		McpConnectionsView? connections = null;
		// This polls up to 50 times at 100 ms, about five seconds, for the page to build its view.
		for (var waited = 0; (connections = Find<McpConnectionsView>(root, _ => true)) is null && waited < 50; waited++)
			await Task.Delay(100);
		if (connections?.ViewModel.Local is not { } local) return "MCP connections has no section for this computer";
		// The section may be collapsed, and a collapsed one lays out nothing.
		if (Find<WpfExpander>(connections, expander => Equals(expander.Header, "On this computer")) is { } section)
			section.IsExpanded = true;
		// This opens the dialog with the preset list, which the "presets" state shows as it is.
		local.AddCommandCommand.Execute(null);
		if (state == "filesystem")
			local.Presets.Single(p => p.Preset.Id == "filesystem").ChooseCommand.Execute(null);
		return null;
	}

	static T? Find<T>(DependencyObject node, Func<T, bool> matches) where T : DependencyObject
	{
		// The search is depth-first and returns the first match in pre-order without searching
		// below it.
		if (node is T hit && matches(hit)) return hit;
		for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
			if (Find<T>(VisualTreeHelper.GetChild(node, i), matches) is { } found) return found;
		return null;
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Cortex.App.Modes;
using Cortex.App.Settings;

namespace Cortex.App.Island;

/// <summary>Everything the island's menus offer, and what is true right now.
///   Right clicking the orb shows the orb menu, and the panel shows the full menu.
///   A row is flagged by its own state, never by its position, so reordering the
///   menu cannot change what a tick means.</summary>
public static class IslandMenu
{
	/// <summary>The rows for a live call, ending in a separator.</summary>
	public static IReadOnlyList<IslandMenuItem> CallItems(IslandCallMenu call)
	{
		var items = new List<IslandMenuItem>(6);
		if (call.CanStop) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallStop, "Stop the assistant mid-sentence"));
		// Hidden while translating. Shown when typing is possible or already under way, so "Stop
		// typing" stays reachable even after typing stops being offered.
		if (!call.Translating && (call.CanType || call.Typing)) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallType,
			call.Typing ? "Stop typing" : "Type to the assistant"));
		if (call.CanChooseDevices) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallDevices, "Choose microphone and speaker"));
		if (call.CanChangeMode) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallChangeMode,
				call.Translating ? "Change languages" : "Change mode"));
		if (call.TurnOffMode is { } turnOff) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallTurnOffMode, turnOff, Enabled: !call.TurningOff));
		if (call.CanStopTask) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallStopTask, "Stop the task"));
		if (call.CanShowLook) items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallShowLook, "Show what the assistant saw"));
		// Always present, and the separator always closes the call rows, so they stay divided from
		// whatever follows.
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.CallShowFull, "Show the full call"));
		items.Add(new IslandMenuItem(IslandMenuItemKind.Separator));
		return items;
	}

	/// <param name="panelUp">Whether the panel is showing, decides whether "Shrink" is offered.</param>
	public static IReadOnlyList<IslandMenuItem> Items(bool panelUp, IslandMenuState state)
	{
		var items = new List<IslandMenuItem>(18);

		// A call first, while it is going.
		if (state.Call is { } call) items.AddRange(CallItems(
			// With desktop mode on, its own row further down turns it off, so the
			// call's turn-off row is left out.
			state.DesktopModeOn ? call with { TurnOffMode = null } : call));

		// "Start in" picks the next call's mode, not this one's.
		if (state.StartModes is { Count: > 0 } startModes)
		{
			items.Add(new IslandMenuItem(
				IslandMenuItemKind.StartIn, "Start in", Enabled: true,
				Submenu: startModes.Select(row => new IslandMenuItem(
					IslandMenuItemKind.StartMode, row.Info.Name,
					Enabled: row.CanBePicked, Hint: row.MenuHint, Mode: row.Mode)).ToList()));
		}

		// Offered only while the panel shows and the island is away from the top edge.
		if (panelUp && !state.AtTopEdge)
			items.Add(new IslandMenuItem(
				IslandMenuItemKind.Shrink, "Shrink to the orb", Shortcut: "Ctrl+M"));
		if (state.CanStopDictating)
			items.Add(new IslandMenuItem(
				IslandMenuItemKind.StopDictating, state.StopTitle ?? "Stop dictating"));
		if (state.DesktopModeOn)
			items.Add(new IslandMenuItem(
				IslandMenuItemKind.TurnOffDesktopMode,
				"Turn off desktop mode",
				Enabled: !state.DesktopModeTurningOff,
				Hint: "Acts without asking, except to delete or pay"));

		items.Add(new IslandMenuItem(IslandMenuItemKind.OpenCortex, "Open On-Device assistant for OEMs"));
		items.Add(new IslandMenuItem(IslandMenuItemKind.PastRuns, "Past runs on this PC"));
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.AutoRun, "Run without asking",
			IsSwitch: true, Checked: state.AutoRun));
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.WakeWord,
			DesktopControlText.WakeWordLabel(state.WakePhrase),
			IsSwitch: true,
			Checked: state.WakeWordEnabled,
			Enabled: state.WakeWordAvailable,
			Hint: DesktopControlText.WakeWordInfo(state.WakePhrase)));
		if (!string.IsNullOrEmpty(state.WakeStatus))
			items.Add(new IslandMenuItem(IslandMenuItemKind.WakeStatus, state.WakeStatus, Enabled: false));
		if (!string.IsNullOrEmpty(state.WakeSettingsLinkTitle))
			items.Add(new IslandMenuItem(IslandMenuItemKind.WakeSettingsLink, state.WakeSettingsLinkTitle));
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.WorkOffline, "Work offline",
			IsSwitch: true, Checked: state.WorkOffline, Hint: DesktopControlText.WorkOfflineHint));

		// Away from the top edge the island can be sent back. At the top edge it gets a pin
		// submenu instead, but only with two or more displays.
		if (!state.AtTopEdge)
		{
			items.Add(new IslandMenuItem(
				IslandMenuItemKind.ResetPosition, "Put it back above the taskbar"));
		}
		else if (state.Displays is { Count: > 1 } displays)
		{
			// The follow row is ticked unless the pinned id matches a listed display. A pin to a
			// display no longer listed falls back to following, with no display ticked.
			var pin = new List<IslandMenuItem>(displays.Count + 1)
			{
				new(
					IslandMenuItemKind.PinFollowPointer, "Whichever one you're using",
					IsSwitch: true, Checked: !PinnedHere(state)),
			};
			pin.AddRange(displays.Select(d => new IslandMenuItem(
				IslandMenuItemKind.PinTo, d.Name, IsSwitch: true,
				Checked: d.Id == state.PinnedDisplayId,
				DisplayId: d.Id)));
			items.Add(new IslandMenuItem(
				IslandMenuItemKind.PinTo, "Pin to a display", Submenu: pin));
		}

		// Filtered after building, by kind and only at the top level. Pin rows are switches too
		// but are not in the list, so they survive the lock.
		return state.DemoLocked ? WithoutSwitches(items) : items;
	}

	/// <summary>The right click menu on the orb: the call actions, the wake word,
	///   where the orb can be pinned, and working offline.</summary>
	public static IReadOnlyList<IslandMenuItem> OrbItems(IslandMenuState state)
	{
		var items = new List<IslandMenuItem>(12);
		// Here the call keeps its own turn-off row even in desktop mode, since this menu has no
		// desktop mode row.
		if (state.Call is { } call) items.AddRange(CallItems(call));
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.WakeWord,
			DesktopControlText.WakeWordLabel(state.WakePhrase),
			IsSwitch: true,
			Checked: state.WakeWordEnabled,
			Enabled: state.WakeWordAvailable,
			Hint: DesktopControlText.WakeWordInfo(state.WakePhrase)));
		// The orb shows the status only when the wake word is unavailable or a settings link comes
		// with it, and never when the status is empty.
		if ((!state.WakeWordAvailable || !string.IsNullOrEmpty(state.WakeSettingsLinkTitle))
			&& !string.IsNullOrEmpty(state.WakeStatus))
		{
			items.Add(new IslandMenuItem(IslandMenuItemKind.WakeStatus, state.WakeStatus, Enabled: false));
		}
		if (!string.IsNullOrEmpty(state.WakeSettingsLinkTitle))
			items.Add(new IslandMenuItem(IslandMenuItemKind.WakeSettingsLink, state.WakeSettingsLinkTitle));
		// With no displays the pin submenu still appears, holding just the front-window row.
		var displays = state.Displays ?? Array.Empty<IslandMenuDisplay>();
		var pin = new List<IslandMenuItem>(displays.Count + 1)
		{
			new(
				IslandMenuItemKind.PinFrontWindow, "The window you're in",
				IsSwitch: true, Checked: !PinnedHere(state)),
		};
		pin.AddRange(displays.Select(d => new IslandMenuItem(
			IslandMenuItemKind.PinTo, d.Name, IsSwitch: true,
			Checked: d.Id == state.PinnedDisplayId, DisplayId: d.Id)));
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.PinTo, "Pin to", Submenu: pin));
		items.Add(new IslandMenuItem(
			IslandMenuItemKind.WorkOffline, "Work offline",
			IsSwitch: true, Checked: state.WorkOffline, Hint: DesktopControlText.WorkOfflineHint));
		return state.DemoLocked ? WithoutSwitches(items) : items;
	}

	private static List<IslandMenuItem> WithoutSwitches(List<IslandMenuItem> items) =>
		items.Where(item => !Switches.Contains(item.Kind)).ToList();

	// The rows a locked demo leaves out.
	private static readonly IslandMenuItemKind[] Switches =
	[
		IslandMenuItemKind.PastRuns, IslandMenuItemKind.AutoRun,
		IslandMenuItemKind.WakeWord, IslandMenuItemKind.WakeStatus,
		IslandMenuItemKind.WakeSettingsLink, IslandMenuItemKind.WorkOffline,
	];

	/// <summary>
	/// False when nothing is pinned or no displays are known.
	/// </summary>
	private static bool PinnedHere(IslandMenuState state) =>
		state.PinnedDisplayId is { } id && state.Displays?.Any(d => d.Id == id) == true;
}

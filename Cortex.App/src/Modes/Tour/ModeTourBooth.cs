using System;
using System.Collections.Generic;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// Ties the mode tour's idle state to a photo booth call: whatever the call hears or says counts
/// as voice, and whether it's speaking marks the tour busy.
/// </summary>
public sealed class ModeTourBooth
{
	private readonly ModeTourIdle idle;
	private readonly Action<Action> ui;
	private PhotoBoothCall? call;

	/// <param name="ui">Runs an action on the page's UI thread: the call's events come off another.</param>
	public ModeTourBooth(ModeTourIdle idle, Action<Action> ui)
	{
		this.idle = idle;
		this.ui = ui;
	}

	public void Attach(PhotoBoothCall booth)
	{
		// Detaching first keeps a previous call's handlers from staying attached, or from being
		// attached twice to the same call.
		Detach();
		call = booth;
		booth.Heard += OnHeard;
		booth.Said += OnSaid;
		booth.Changed += OnChanged;
	}

	public void Detach()
	{
		if (call is not { } booth) return;
		// The field is cleared first, so a Changed event arriving now finds no call and does
		// nothing.
		call = null;
		booth.Heard -= OnHeard;
		booth.Said -= OnSaid;
		booth.Changed -= OnChanged;
		// With no call attached, nothing would ever report speaking ended, so the tour is set not
		// busy here.
		ui(() => idle.Busy(false));
	}

	private void OnHeard(Cortex.Core.Desktop.Offline.PhotoBooth.PhotoBoothHeard line) => ui(idle.Voice);
	private void OnSaid(string line) => ui(idle.Voice);

	private void OnChanged()
	{
		if (call is not { } booth) return;
		// Speaking is read on the event's thread and captured. The UI thread then gets the value
		// as it was when the event fired.
		var speaking = booth.Speaking;
		ui(() => idle.Busy(speaking));
	}
}

/// <summary>One word of a tour line: its text, whether it was dropped, and what it was fixed to,
/// if anything.</summary>
public sealed record ModeTourWord(string Text, bool Dropped, string? Fix = null);

/// <summary>One line the tour heard: its number, its turn, what was heard, and its words once
/// landed; Landed is null while it hasn't.</summary>
public sealed record ModeTourSaid(int Id, int Turn, string Heard, IReadOnlyList<ModeTourWord>? Landed)
{
	public bool IsLanded => Landed is not null;
}

/// <summary>What the tour knows of the dictations, for the closing summary: how many, how many
/// words, the fillers cut, the average time, whether it ran offline, and the fixes.</summary>
public sealed record ModeTourRecap(int Dictations, int Words, int FillersCut, TimeSpan? Average, bool NoInternet, int Fixes = 0);

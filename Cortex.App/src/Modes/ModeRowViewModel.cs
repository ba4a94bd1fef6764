using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;

namespace Cortex.App.Modes;

/// <summary>
/// One mode's row on the Modes page, the screen version of a row of <c>cortex config modes</c>:
/// its card, the state it's in, and the things to do with it, start it or set it up.
/// </summary>
public sealed class ModeRowViewModel : ObservableObject
{
	private readonly RelayCommand startCommand;
	private readonly RelayCommand tourCommand;
	private readonly Action<TourOffer>? startTour;
	private TourOffer? tour;
	private string? toursBlocked;
	private bool tourComingSoon, tourChecking, tourRunning;
	private readonly Action<string>? approached;
	private IReadOnlyList<TourPillViewModel> moreTours = Array.Empty<TourPillViewModel>();

	public ModeRowViewModel(
		ModeRow row,
		Action<CortexMode> start,
		Action<ModeSetup> setup,
		Action<TourOffer>? startTour = null,
		Action<string>? approached = null)
	{
		Row = row;
		this.startTour = startTour;
		this.approached = approached;
		StartCommand = startCommand = new RelayCommand(() => start(Mode), () => CanStart);
		SetupCommand = new RelayCommand(() => setup(Row.Setup));
		// Enabled is checked again on execute, since the button may not have re-queried CanExecute
		// yet.
		TourCommand = tourCommand = new RelayCommand(
			() => { if (tour is { Enabled: true }) startTour?.Invoke(tour); },
			() => tour?.Enabled == true);
	}

	/// <summary>Takes the row's fresh state and raises only the properties whose source changed,
	/// so the ones that didn't stay still.</summary>
	public void Show(ModeRow next)
	{
		// An equal row changes nothing, so nothing is raised and the bindings stay still.
		if (next == Row) return;
		var was = Row;
		Row = next;
		Raise(nameof(Row));
		if (was.Info != next.Info) RaiseEach(nameof(Name), nameof(Line), nameof(Hint),
			nameof(Glyph), nameof(Key), nameof(HasKey));
		if (was.State != next.State)
		{
			RaiseEach(nameof(StateText), nameof(HasState), nameof(IsOn), nameof(NeedsSetup),
				nameof(CanStart), nameof(IsHeldOffline), nameof(ShowsStart));
			// CanStart reads only State, so the Start button is re-queried only when State moves.
			startCommand.RaiseCanExecuteChanged();
		}
		if (was.Setup != next.Setup) RaiseEach(nameof(SetupText), nameof(SetupLink));
		// These two read both Info and State, so either one changing raises them.
		if (was.Info != next.Info || was.State != next.State) RaiseEach(nameof(VoicePhrase), nameof(StartName));
	}

	private void RaiseEach(params string[] names) { foreach (var n in names) Raise(n); }

	/// The guided offers that take this mode, for its card: the first one is this row's own take-
	/// the-tour place, the rest are the extra ones, next to it. A greyed pill carries its reason,
	/// or the shelf's block over all of them.
	public void ShowTour(TourShelf shelf)
	{
		var all = shelf.AllFor(Mode);
		var offer = all.FirstOrDefault();
		// The shelf's block only counts when the mode has an offer of its own. Without one, no
		// reason is carried to the row or its extra pills.
		var blocked = offer is null ? null : shelf.Blocked;
		var soon = shelf.ComingSoon(Mode);
		var checking = shelf.Checking.Contains(Mode);
		var running = offer is not null && shelf.TourRunning;

		// The extra pills refresh before the early return below, so they stay current even when
		// this row's own pill is unchanged.
		ShowMoreTours(all.Skip(1).ToList(), blocked);

		// This compares against the fields before they are overwritten. The fields are written
		// even when nothing differs, so the next call compares against the latest offer.
		var same = offer?.Tour.Id == tour?.Tour.Id && offer?.Enabled == tour?.Enabled
			&& offer?.Reason == tour?.Reason && blocked == toursBlocked
			&& soon == tourComingSoon && checking == tourChecking && running == tourRunning;
		tour = offer;
		toursBlocked = blocked;
		tourComingSoon = soon;
		tourChecking = checking;
		tourRunning = running;
		if (same) return;
		tourCommand.RaiseCanExecuteChanged();
		RaiseAll();
	}

	private void ShowMoreTours(IReadOnlyList<TourOffer> more, string? blocked)
	{
		// With the same ids in the same order, the existing pills are updated in place and
		// MoreTours is not raised. Any other change rebuilds every pill, which drops the old
		// instances.
		if (more.Select(offer => offer.Tour.Id).SequenceEqual(moreTours.Select(pill => pill.Id)))
		{
			for (var position = 0; position < more.Count; position++)
				moreTours[position].Show(more[position], blocked);
			return;
		}
		// Each pill reports its approach as the tour's id, not the offer.
		moreTours = more.Select(offer => new TourPillViewModel(offer, blocked, startTour,
			near => approached?.Invoke(near.Tour.Id))).ToList();
		Raise(nameof(MoreTours));
	}

	/// The row has a take-the-tour pill to draw, the offer behind it and the words about it.
	public bool ShowsTour => tour is not null;

	/// We're at the mode and checking what it takes, so its offer's place on the card stands
	/// there saying so.
	public bool HoldsTourPlace => tourChecking;

	/// The row has its place on the card: an offer of its own, or only the check's words.
	public bool ShowsTourRow => ShowsTour || HoldsTourPlace;
	public bool TourEnabled => tour?.Enabled ?? false;
	public string TakeTourText => tour?.Tour.Pill ?? "Take the tour";

	/// Why it's greyed, unless it's running now, where a line that always stood would just be noise.
	public string? TourReason => tourRunning ? null : SpokenReason;

	/// <summary>
	/// The shelf's block outranks the offer's own reason.
	/// </summary>
	private string? SpokenReason => toursBlocked ?? tour?.Reason;
	public bool HasTourReason => !string.IsNullOrEmpty(TourReason);
	/// <summary>
	/// This uses SpokenReason, not TourReason, so the accessible name keeps the reason while a tour
	/// runs.
	/// </summary>
	public string TourName => tour is null ? "" : ModeTourText.StartA11y(tour.Tour, SpokenReason);
	public ICommand TourCommand { get; }

	/// The guided offers that take the mode beyond its first one, each its own pill beside the row's.
	public IReadOnlyList<TourPillViewModel> MoreTours => moreTours;
	public bool TourComingSoon => tourComingSoon;
	public string TourComingSoonText => "Tour coming soon";

	public ModeRow Row { get; private set; }
	public CortexMode Mode => Row.Mode;
	public string Name => Row.Info.Name;
	public string Line => Row.Info.Line;
	public string Hint => Row.Info.Hint;
	public string Glyph => Row.Info.Glyph;
	public string? StateText => Row.PageStateText;
	public bool HasState => StateText is not null;
	public string? Key => Row.Info.Key;
	public bool HasKey => !string.IsNullOrEmpty(Key);

	/// What's said for the mode: its voice hint, or what holds it back while it waits on offline.
	public string VoicePhrase => IsHeldOffline ? Row.StateText! : Row.Info.VoiceHint;
	public bool IsOn => Row.State == ModeState.On;
	public bool NeedsSetup => Row.State == ModeState.NeedsSetup;
	public bool CanStart => Row.State == ModeState.Ready;
	public bool IsHeldOffline => Row.State == ModeState.NotOfflineYet;

	/// Startable now, or would be once the page's offline switch is on.
	public bool ShowsStart => CanStart || IsHeldOffline;
	public string StartText => "Start";
	public string StartName => IsHeldOffline
		? ModesText.StartA11y(Name) + ", " + Row.StateText : ModesText.StartA11y(Name);
	public string SetupText => Row.SetupText;
	public string? SetupLink => ModesText.SetupLink(Row.Setup);

	public ICommand StartCommand { get; }
	public ICommand SetupCommand { get; }
}

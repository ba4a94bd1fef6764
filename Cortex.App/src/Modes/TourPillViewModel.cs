using System;
using System.Windows.Input;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;

namespace Cortex.App.Modes;

/// <summary>One guided offer's pill beside a mode's row: its label, what it starts, and why
/// it's greyed for as long as it is.</summary>
public sealed class TourPillViewModel : ObservableObject
{
	private readonly RelayCommand command;
	private TourOffer? offer;
	private string? reason;
	private readonly Action<TourOffer>? approach;

	public TourPillViewModel(TourOffer offer, string? blocked, Action<TourOffer>? start, Action<TourOffer>? approach = null)
	{
		this.offer = offer;
		this.approach = approach;
		// A block over the whole shelf replaces the offer's own reason.
		reason = blocked ?? offer.Reason;
		// The lambdas read the field, so after Show swaps the offer the command acts on the new
		// one.
		command = new RelayCommand(() => { if (this.offer.Enabled) start?.Invoke(this.offer); }, () => this.offer.Enabled);
	}

	public string Id => offer!.Tour.Id;

	/// Hands the offer to whoever follows it being approached, as long as it's enabled.
	public void Approach() { if (offer!.Enabled) approach?.Invoke(offer!); }
	public string Label => offer!.Tour.Pill ?? "Take the tour";
	public string Name => ModeTourText.StartA11y(offer!.Tour, reason);
	public ICommand Command => command;

	public void Show(TourOffer next, string? blocked)
	{
		var fresh = blocked ?? next.Reason;
		// Show is only called with the same tour id, so only Enabled and the reason decide whether
		// anything is raised. The offer is swapped either way.
		var same = next.Enabled == offer!.Enabled && fresh == reason;
		offer = next;
		reason = fresh;
		if (same) return;
		command.RaiseCanExecuteChanged();
		RaiseAll();
	}
}

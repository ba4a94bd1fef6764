using System.Windows.Input;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;

namespace Cortex.App.Modes;

/// <summary>One part a tour still lacks: the line saying so, shown while there is one, and the
/// way to set it up.</summary>
public sealed class TourGapRowViewModel : ObservableObject
{
	private string? line;

	public TourGapRowViewModel(TourPart part, ICommand setUp)
	{
		Part = part;
		SetUpCommand = setUp;
	}

	public TourPart Part { get; }

	public string? Line
	{
		get => line;
		// Shows derives from Line, so it is raised only when Set reports Line changed.
		private set { if (Set(ref line, value, nameof(Line))) Raise(nameof(Shows)); }
	}

	public bool Shows => Line is not null;
	public string SetUpText => "Set up";
	public string SetUpName => ModeTourText.SetUpA11y(Part);
	public ICommand SetUpCommand { get; }

	/// <summary>
	/// A null gap clears the line, which hides the row.
	/// </summary>
	public void Show(TourGap? gap) => Line = gap?.Line;
}

using Cortex.App.Shared;

namespace Cortex.App.Modes;

/// <summary>
/// The Modes panel: a small picker to start a mode by name, with each mode's state
/// and what it is beside it.
/// </summary>
public sealed class ModesPickerViewModel : ObservableObject
{
    private readonly Func<ModesMenuSource?> source;
    private bool isOpen;
    private IReadOnlyList<ModePickerRow> rows;

    public ModesPickerViewModel(Func<ModesMenuSource?> source)
    {
        this.source = source;
        rows = [];
        // The picker can open only while source returns a menu. The check runs each time the
        // command's CanExecute is queried.
        OpenCommand = new RelayCommand(() => IsOpen = true, () => source() is not null);
        CloseCommand = new RelayCommand(() => IsOpen = false);
        ChooseCommand = new RelayCommand<ModePickerRow?>(row =>
        {
            // A null row, or one that cannot be picked, is ignored, and the picker stays open.
            if (row is null || !row.CanBePicked)
            {
                return;
            }
            // The picker is closed before Choose runs, so it is already shut while the chosen mode
            // starts.
            IsOpen = false;
            source()?.Choose(row.Mode);
        });
    }

    public RelayCommand OpenCommand { get; }
    public RelayCommand CloseCommand { get; }
    public RelayCommand<ModePickerRow?> ChooseCommand { get; }

    public string Title => "Modes";

    public bool IsOpen
    {
        get => isOpen;
        set
        {
            if (value)
            {
                // Rows are rebuilt on every open, before IsOpen is raised, so the panel never
                // appears with stale states. With no menu source the list is empty. Closing keeps
                // the last rows.
                Rows = source()?.Rows.Select(row => new ModePickerRow(row)).ToList() ?? [];
            }
            Set(ref isOpen, value);
        }
    }

    public IReadOnlyList<ModePickerRow> Rows
    {
        get => rows;
        private set => Set(ref rows, value);
    }
}

/// <summary>
/// One row as the panel shows it - a mode's glyph, its name, its state, its one-line
/// description and its hint. Built from what is true at the moment it is built.
/// </summary>
public sealed class ModePickerRow
{
    public ModePickerRow(ModeRow row) => Row = row;
    public ModeRow Row { get; }
    public CortexMode Mode => Row.Mode;
    public string Name => Row.Info.Name;
    public string Glyph => Row.Info.Glyph;
    public string? Hint => Row.MenuHint;
    /// <summary>What this mode does.</summary>
    public string Line => Row.Info.Line;

    /// <summary>Whether the mode is on right now.</summary>
    public bool IsOn => Row.State == ModeState.On;

    public bool CanBePicked => Row.CanBePicked;

    /// <summary>The name the row's button is announced by - with its state when it is on or cannot be picked.</summary>
    public string AccessibleName => IsOn || !Row.CanBePicked
        ? $"{Row.Info.Name}, {Row.StateText}"
        : Row.Info.Name;
}

namespace Cortex.App.Modes;

/// <summary>
/// The Modes menu, as the tray sees it: what to show today, and what a choice does.
/// </summary>
public sealed class ModesMenuSource
{
    /// <summary>
    /// This is called on every read of Rows, so the menu reflects the moment it is read, not the
    /// moment it was built.
    /// </summary>
    private readonly Func<IReadOnlyList<ModeRow>> rows;
    private readonly Action<CortexMode> choose;

    public ModesMenuSource(Func<IReadOnlyList<ModeRow>> rows, Action<CortexMode> choose)
    {
        this.rows = rows;
        this.choose = choose;
    }

    /// <summary>The modes to list today.</summary>
    public IReadOnlyList<ModeRow> Rows => rows();

    public void Choose(CortexMode mode) => choose(mode);
}

namespace Cortex.App.Call;

/// <summary>How the desktop glyph in the call's bar draws.</summary>
public enum DesktopGlyphState
{
    None,
    Linked,
    Working,
    Awaiting,
}

/// <summary>The desktop glyph's rule: shown only where a desktop is linked, lit by the task on it.</summary>
public static class DesktopGlyph
{
    /// <summary>
    /// Unknown or unlinked shows nothing; a task waiting on the person wins over one working.
    /// </summary>
    public static DesktopGlyphState ForPresence(bool? linked, bool busy, bool awaiting) =>
        linked != true ? DesktopGlyphState.None
        : awaiting ? DesktopGlyphState.Awaiting
        : busy ? DesktopGlyphState.Working
        : DesktopGlyphState.Linked;
}

namespace Cortex.Windows.Shell;

/// <summary>What putting Cortex back where it was did.</summary>
public enum SideBySideBack
{
    /// <summary>Cortex had not been moved for a side-by-side layout.</summary>
    NothingMoved,

    /// <summary>Cortex is back where it was before it moved aside.</summary>
    PutBack,

    /// <summary>Cortex had moved, but Windows would not move it back.</summary>
    Failed,
}

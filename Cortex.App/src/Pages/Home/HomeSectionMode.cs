namespace Cortex.App.Pages.Home;

/// <summary>How one of Home's sections draws: its rows, hidden, loading, an error, or its empty line.</summary>
public enum HomeSectionMode
{
    Rows,
    Hidden,
    Loading,
    Error,
    Empty,
}

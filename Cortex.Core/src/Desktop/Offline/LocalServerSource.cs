namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Whose local server is in use: the one the assistant runs itself, or one you run.
/// Callers spell the two sides both ways, so each has an alias of the same value.
/// </summary>
public enum LocalServerSource
{
    /// <summary>The assistant's own server, which it starts and stops.</summary>
    Cortex,
    /// <summary>Same as <see cref="Cortex"/>.</summary>
    Cortexs = Cortex,
    /// <summary>A server you run yourself; the assistant only uses it.</summary>
    Yours,
    /// <summary>Same as <see cref="Yours"/>.</summary>
    User = Yours,
    /// <summary>
    /// Same as <see cref="Cortex"/>: the speech server's download row reads "the installed server is
    /// the one in use" under this name, while its setup section reads the same state as Cortexs.
    /// </summary>
    Installed = Cortex,
}

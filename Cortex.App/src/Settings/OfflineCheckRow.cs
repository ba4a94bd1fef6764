namespace Cortex.App.Settings;

/// <summary>
/// One line of the offline check on the add-a-model page: what this device has
/// for listening and offline inference.
/// </summary>
/// <param name="Line">The plain, shown line.</param>
/// <param name="Glyph">The small mark shown beside the line.</param>
/// <param name="Tone">The tone of the state: ready, missing, or still checking.</param>
public sealed record OfflineCheckRow(
    string Line,
    string Glyph,
    Cortex.App.Shared.Tone Tone)
{
    /// <summary>
    /// Each factory fixes a glyph and a tone together, so a line's mark always agrees with its
    /// state.
    /// </summary>
    public static OfflineCheckRow Ready(string line) => new(line, "\uE930", Shared.Tone.Success);
    public static OfflineCheckRow Checking(string line) => new(line, "\uE823", Shared.Tone.Secondary);
    /// <summary>
    /// The same warning glyph as a failed speech-server row.
    /// </summary>
    public static OfflineCheckRow Missing(string line) => new(line, "\uE7BA", Shared.Tone.Warning);
}

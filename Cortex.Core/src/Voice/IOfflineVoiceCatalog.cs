namespace Cortex.Core.Voice;

/// <summary>The voices installed on this PC.</summary>
public interface IOfflineVoiceCatalog
{
    IReadOnlyList<OfflineVoice> Voices { get; }

    /// <summary>Reads the installed voices again, so one added since shows.</summary>
    void Refresh();
}

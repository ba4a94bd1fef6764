namespace Cortex.Core.Desktop.Offline;

/// <summary>Says a line aloud on this computer, without the cloud.</summary>
public interface IOfflineSpeaker
{
    /// <summary>Speaks <paramref name="text"/>, in <paramref name="voice"/> or the default voice when null.</summary>
    Task SpeakAsync(string text, string? voice, CancellationToken ct);
}

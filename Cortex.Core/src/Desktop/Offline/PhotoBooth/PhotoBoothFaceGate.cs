namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The face gate: the booth only takes someone as there once a face has filled at least
/// <see cref="CloseShare"/> of the frame for <see cref="Before"/> without a break, so people
/// walking past in the back are not greeted.
/// </summary>
public sealed class PhotoBoothFaceGate(Action<string> log)
{
    /// <summary>The share of the frame a face must fill to count as close.</summary>
    public const double CloseShare = 0.06;

    /// <summary>How long a face must stay close before the gate opens.</summary>
    public static readonly TimeSpan Before = TimeSpan.FromSeconds(1.5);

    private TimeSpan? closeSince;
    private bool open;

    /// <summary>
    /// Whether the gate is on: the environment variable when set, else the key ("1", "true" or
    /// "on").
    /// </summary>
    public static bool Chosen(string? variable, string? key) =>
        (string.IsNullOrWhiteSpace(variable) ? key : variable)?.Trim().ToLowerInvariant() is "1" or "true" or "on";

    /// <summary>Whether the gate is open now.</summary>
    public bool IsOpen => open;

    /// <summary>
    /// One look: the share of the frame the largest face fills (null when none is seen) at
    /// <paramref name="at"/>. True while the gate is open.
    /// </summary>
    public bool Seen(double? share, TimeSpan at)
    {
        if (share is not { } close || close < CloseShare)
        {
            closeSince = null;
            if (open) log("[photo-booth] face gate closed");
            open = false;
            return false;
        }
        closeSince ??= at;
        if (!open && at - closeSince.Value >= Before)
        {
            open = true;
            log($"[photo-booth] face gate open share={close:0.00}");
        }
        return open;
    }

    /// <summary>Closes the gate for the next visitor.</summary>
    public void Reset()
    {
        closeSince = null;
        open = false;
    }
}

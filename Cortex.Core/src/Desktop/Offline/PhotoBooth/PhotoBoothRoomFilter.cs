using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The booth's gate against the room: a microphone frame quieter than its floor goes to the booth
/// as silence, so the event's chatter behind the visitor is not taken for them. Off lets every
/// frame through.
/// </summary>
public sealed record PhotoBoothRoomFilter(double Floor)
{
    /// <summary>The floor "on" means: a frame's peak as a share of full scale.</summary>
    public const double OnFloor = 0.02;

    public static readonly PhotoBoothRoomFilter Off = new(0);

    /// <summary>
    /// The filter asked for by the environment variable, else by the key: "on" (or "1", "true"),
    /// a floor between 0 and 1, or anything else for off.
    /// </summary>
    public static PhotoBoothRoomFilter Chosen(string? variable, string? key)
    {
        var value = (string.IsNullOrWhiteSpace(variable) ? key : variable)?.Trim().ToLowerInvariant();
        if (value is "on" or "1" or "true") return new(OnFloor);
        return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var floor)
               && floor is > 0 and < 1
            ? new(floor)
            : Off;
    }

    /// <summary>The frame as the booth should hear it, given its level (0..1).</summary>
    public ReadOnlyMemory<byte> Pass(ReadOnlyMemory<byte> frame, double level) =>
        level >= Floor ? frame : new byte[frame.Length];
}

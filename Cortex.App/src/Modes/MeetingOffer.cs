using Cortex.Core.Features.Notetake;

namespace Cortex.App.Modes;

/// <summary>How the Modes page reads a meeting entry: <see cref="None"/> is a computer that cannot run one.</summary>
public static class MeetingOffer
{
    /// <summary>No meeting on offer: meetings are closed on this computer.</summary>
    public const MeetingEntry None = MeetingEntry.Closed;
}

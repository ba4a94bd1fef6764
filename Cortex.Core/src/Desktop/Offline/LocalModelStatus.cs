namespace Cortex.Core.Desktop.Offline;

/// <summary>The local model's state on this PC: its phase, the bytes done of the total, and a failure.</summary>
/// <param name="Phase">Where the model stands.</param>
/// <param name="Done">Bytes downloaded so far.</param>
/// <param name="Total">The model's size in bytes, when known.</param>
/// <param name="Error">The failure, in words to show; null when nothing failed.</param>
/// <param name="Failure">What kind of failure it was.</param>
public sealed record LocalModelStatus(LocalModelPhase Phase, long Done, long Total, string? Error, LocalModelFailure Failure);

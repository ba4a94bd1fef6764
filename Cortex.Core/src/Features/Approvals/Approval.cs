namespace Cortex.Core.Features.Approvals;

/// <summary>
/// Something a job needs the user to say yes or no to before it goes on: an order to place
/// (<c>order</c>) or a call to make (<c>call</c>). <see cref="ExpiresAt"/> is wire text; past it the
/// job no longer waits for an answer.
/// </summary>
public sealed record Approval(
    string Id,
    string JobId,
    string Kind,
    string Title,
    string? Detail = null,
    string? ExpiresAt = null)
{
    /// <summary>True once the approval's deadline has passed; one without a deadline never expires.</summary>
    public bool IsExpired(DateTimeOffset now) => WireTimestamp.Parse(ExpiresAt) is { } expires && expires <= now;
}

namespace Cortex.Core.Voice;

/// <summary>A background job a call started, as its transcript card names it: id, title, status and summary.</summary>
public sealed record JobCardRef(string JobId, string Title, string Status, string? Summary)
{
    /// <summary>Whether the job has stopped, one way or another.</summary>
    public bool IsFinished => Status is "done" or "cancelled" or "error" or "unconfirmed";
}

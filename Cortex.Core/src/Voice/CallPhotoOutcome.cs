namespace Cortex.Core.Voice;

/// <summary>How sending a photo into a call went.</summary>
public enum CallPhotoOutcome
{
    Sent,
    Failed,
    Unavailable,
}

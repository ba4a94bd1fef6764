namespace Cortex.Core.Updates;

/// <summary>The update's phase and, once one is found, the version waiting.</summary>
public sealed record UpdateState(UpdatePhase Phase, string? Version = null)
{
    public static readonly UpdateState Disabled = new(UpdatePhase.Disabled);

    public bool CanCheck => Phase is UpdatePhase.Idle or UpdatePhase.UpToDate or UpdatePhase.Failed;

    public bool CanRestart => Phase == UpdatePhase.Ready;

    public bool IsBusy => Phase == UpdatePhase.Checking;
}

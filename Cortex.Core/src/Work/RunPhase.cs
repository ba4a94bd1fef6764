namespace Cortex.Core.Work;

/// <summary>Where the assistant's desktop task stands: idle, running, waiting on the person, or finished
/// with its summary.</summary>
public abstract record RunPhase
{
    /// <summary>No task.</summary>
    public static readonly RunPhase IdlePhase = new Idle();

    /// <summary>Whether a task is running.</summary>
    public virtual bool IsBusy => false;

    /// <summary>Whether the task waits on the person.</summary>
    public virtual bool IsAwaitingPerson => false;

    /// <summary>No task.</summary>
    public sealed record Idle : RunPhase;

    /// <summary>A task is running.</summary>
    public sealed record Running : RunPhase
    {
        public override bool IsBusy => true;
    }

    /// <summary>The task waits on the person.</summary>
    public sealed record AwaitingPerson : RunPhase
    {
        public override bool IsAwaitingPerson => true;
    }

    /// <summary>The task finished, with its summary and whether it succeeded.</summary>
    public sealed record Finished(string Summary, bool Succeeded) : RunPhase;
}

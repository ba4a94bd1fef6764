namespace Cortex.Core.Desktop.Rung0;

/// <summary>How a fast-path step went.</summary>
public abstract record FastPathResult
{
    /// <summary>The fast path could not take the step, with why.</summary>
    public sealed record Miss(string Reason) : FastPathResult;

    /// <summary>The step was taken and seen to land.</summary>
    public sealed record Done(string Spoken) : FastPathResult;
}

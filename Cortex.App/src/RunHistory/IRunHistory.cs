namespace Cortex.App.RunHistory;

/// <summary>The past desktop-control runs the shell offers to its history page.</summary>
public interface IRunHistory
{
    /// <summary>The runs' log lines so far, oldest first.</summary>
    IReadOnlyList<string> Lines { get; }
}

namespace Cortex.App.RunHistory;

/// <summary>The past desktop-control runs the shell offers to its history page.</summary>
public interface IRunHistory
{
}

namespace Cortex.App.Island;

/// <summary>Where a meeting is transcribed and noted.</summary>
public enum MeetingRunsOn
{
    /// <summary>By the assistant online.</summary>
    Online,
    /// <summary>On this computer.</summary>
    Device,
}

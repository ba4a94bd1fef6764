using Cortex.Core.Work;

namespace Cortex.Core.Desktop.Runner;

/// <summary>One step of a desktop task's progress: the phase it is now in.</summary>
public sealed record RunProgress(RunPhase Phase);

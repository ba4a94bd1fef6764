namespace Cortex.Core.Features.ResearchJobs;

/// <summary>One step of a job's plan and where it is: <c>pending</c>, <c>running</c>, <c>done</c> or <c>error</c>.</summary>
public sealed record ResearchJobStep(string StepName, string Status);

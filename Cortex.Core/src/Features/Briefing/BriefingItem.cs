namespace Cortex.Core.Features.Briefing;

/// <summary>One item of a briefing: a headline and how much it asks of the user.</summary>
public sealed record BriefingItem(string Title, BriefingPriority Priority);

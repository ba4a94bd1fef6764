namespace Cortex.Core.Features.Quota;

/// <summary>What the person's calls have cost today, against the day's allowance (US dollars).</summary>
public sealed record TodayCost(double SpentUsd, double LimitUsd)
{
    /// <summary>The day's allowance is used up.</summary>
    public bool LimitReached => SpentUsd >= LimitUsd;
}

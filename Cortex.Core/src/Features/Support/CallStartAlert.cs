using Cortex.Core.Features.Quota;

namespace Cortex.Core.Features.Support;

/// <summary>
/// Why a call could not start, as the person is alerted to it: the start's own words, and whether
/// today's allowance was used up (then that is the reason shown).
/// </summary>
public sealed record CallStartAlert(string Reason, TodayCost? Today)
{
    public bool QuotaReached => Today?.LimitReached == true;

    /// <summary>The line the person reads.</summary>
    public string Message => QuotaReached
        ? "You've used today's calls. They come back tomorrow."
        : Reason;
}

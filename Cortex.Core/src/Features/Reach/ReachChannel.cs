namespace Cortex.Core.Features.Reach;

/// <summary>How the assistant gets in touch with results and the daily briefing.</summary>
public enum ReachChannel
{
    BriefingOnly,
    MobileApp,
    TextMessage,
    Both,
}

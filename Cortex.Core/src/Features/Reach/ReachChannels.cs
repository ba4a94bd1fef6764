namespace Cortex.Core.Features.Reach;

/// <summary>Names and wire values of the reach channels.</summary>
public static class ReachChannels
{
    public static string Title(ReachChannel channel) => channel switch
    {
        ReachChannel.BriefingOnly => "Only in my daily briefing",
        ReachChannel.MobileApp => "Mobile app notifications",
        ReachChannel.TextMessage => "Text message",
        _ => "App and text",
    };

    /// <summary>Whether the channel sends texts (and so needs a verified phone with SMS on).</summary>
    public static bool SendsTexts(this ReachChannel channel) =>
        channel is ReachChannel.TextMessage or ReachChannel.Both;

    /// <summary>"text_message" and the like.</summary>
    public static string Wire(ReachChannel channel) => channel switch
    {
        ReachChannel.BriefingOnly => "briefing_only",
        ReachChannel.MobileApp => "mobile_app",
        ReachChannel.TextMessage => "text_message",
        _ => "both",
    };

    /// <summary>An unknown value reads as BriefingOnly.</summary>
    public static ReachChannel Parse(string? wire) => wire switch
    {
        "mobile_app" => ReachChannel.MobileApp,
        "text_message" => ReachChannel.TextMessage,
        "both" => ReachChannel.Both,
        _ => ReachChannel.BriefingOnly,
    };
}

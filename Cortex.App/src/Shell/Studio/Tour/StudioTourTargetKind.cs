namespace Cortex.App.Shell.Studio.Tour;

/// <summary>What a tour spotlight points at in the Studio window.</summary>
public enum StudioTourTargetKind
{
    Nav,
    Header,
    HeaderAccessory,
    Rail,
    Lockup,
    BylineBy,
    BylineLogo,
    Account,
    Hero,
    AppsCalendar,
    VoicePlay,
    VoiceHearIt,
    VoiceGrid,
    EverydayBriefing,
}

namespace Cortex.Wire.Analytics;

/// <summary>The product events the app counts.</summary>
public enum AnalyticsEvent
{
    PushOpened,
    SettingChanged,
    PermissionResult,
    CardAction,
    DesktopLink,
    AppLaunched,
    SignedUp,
    ScreenViewed,
}

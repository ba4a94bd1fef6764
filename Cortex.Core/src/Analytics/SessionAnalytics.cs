using Cortex.Wire.Analytics;

namespace Cortex.Core.Analytics;

/// <summary>Counts a session's launch and a new account's sign-up.</summary>
public sealed class SessionAnalytics(IAnalytics analytics)
{
    /// <summary>True while the saved sign-in is being restored at start.</summary>
    public bool Restoring { get; set; }

    /// <summary>Counts the launch, with where it came from; none noted counts as the icon.</summary>
    public void TrackLaunch(string? source) =>
        analytics.Track(AnalyticsEvent.AppLaunched, AnalyticsProperty.Enum("source", source ?? "icon"));

    /// <summary>Counts a new account made from this app.</summary>
    public void NoteSignUp() => analytics.Track(AnalyticsEvent.SignedUp);
}

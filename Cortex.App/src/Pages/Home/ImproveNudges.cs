using System;
using System.Collections.Generic;
using Cortex.Core.Features.Privacy;

namespace Cortex.App.Pages.Home;

/// <summary>
/// Remembers, in the user's settings, which of Home's improvement cards the user dismissed and whether
/// the briefing it offered was set up, and tells Home when any of that changes.
/// </summary>
public sealed class ImproveNudges
{
    /// <summary>The remembered treatments cleared on sign-out. They are kept per device rather than per
    /// user, so otherwise signing in as someone else on the same device inherits what the last user
    /// already dealt with.</summary>
    public static readonly System.Collections.Generic.IReadOnlyList<string> ResetOnSignOut =
        new[] { "cortex_briefing_nudge_dismissed", "cortex_briefing_nudge_completed",
                "cortex_phone_verify_nudge_dismissed", "cortex_home_connect_nudge_dismissed" };

    private readonly IUserSettings settings;

    public ImproveNudges(IUserSettings settings) { this.settings = settings; }

    /// <summary>Raised whenever a remembered treatment is written or cleared.</summary>
    public event Action? Changed;

    /// <summary>
    /// Passes settings.Get itself rather than values read now, so deciding reads through the same
    /// store that Dismiss and CompleteBriefing write to.
    /// </summary>
    public ImproveInputs Inputs(string? smsReplyNumber, bool hasAccount, bool? phoneVerified = null)
        => ImproveInputs.From(smsReplyNumber, settings.Get, hasAccount, phoneVerified, BuildFlags.DebugMenuEnabled);

    /// <summary>The remembered treatment a kind writes to, so deciding can read what the card wrote.</summary>
    public static string DismissKey(ImproveCardKind kind) => kind switch
    {
        ImproveCardKind.VerifyPhone => "cortex_phone_verify_nudge_dismissed",
        ImproveCardKind.BriefingReminder or ImproveCardKind.ConnectReminder => "cortex_briefing_nudge_dismissed",
        _ => "cortex_add_contact_nudge_dismissed",
    };

    /// <summary>Remembers that the user does not want this reminded about.</summary>
    public void Dismiss(ImproveCardKind kind)
    {
        // BriefingReminder and ConnectReminder share one key, so dismissing either one also
        // dismisses the other.
        settings.Set(DismissKey(kind), "true");
        // Raised after the write, so a handler that re-reads the settings sees the new value.
        Changed?.Invoke();
    }

    /// <summary>Remembers that the user does not want Connect Your Projects raised again from the header.</summary>
    public void DismissConnectNudge()
    {
        settings.Set("cortex_home_connect_nudge_dismissed", "true");
        Changed?.Invoke();
    }

    /// <summary>Whether the user said Not now to Connect Your Projects.</summary>
    public bool ConnectNudgeDismissed => settings.Get("cortex_home_connect_nudge_dismissed") == "true";

    /// <summary>Remembers that the work was actually done, so the card can say so rather than offer it
    /// again.</summary>
    public void CompleteBriefing()
    {
        settings.Set("cortex_briefing_nudge_completed", "true");
        Changed?.Invoke();
    }

    /// <summary>Clears the remembered treatments when the user signs out.</summary>
    public void ClearForLogout()
    {
        // Each key is set to null rather than "false". One Changed follows once all keys are
        // cleared, not one per key.
        foreach (var key in ResetOnSignOut) settings.Set(key, null);
        Changed?.Invoke();
    }
}

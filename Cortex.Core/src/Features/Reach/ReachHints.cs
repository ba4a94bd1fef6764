using Cortex.Core.Features.Profile;

namespace Cortex.Core.Features.Reach;

/// <summary>Decides and words the reach hints.</summary>
public static class ReachHints
{
    /// <summary>The first thing standing between a texting channel and the user, or null.</summary>
    public static ReachHint? For(ReachChannel channel, UserProfile? profile)
    {
        if (!channel.SendsTexts() || profile is null)
            return null;
        if (string.IsNullOrWhiteSpace(profile.Phone))
            return ReachHint.PhoneNeedsVerification;
        if (profile.Sms?.PhoneVerified != true)
            return ReachHint.PhoneUnverified;
        if (profile.Sms.SmsEnabled == false)
            return ReachHint.SmsNotEnabled;
        if (profile.Sms.SmsCarrierBlockedAt is not null)
            return ReachHint.SmsBlocked;
        return null;
    }

    /// <summary>The hint's text; the blocked hint names the number to text when there is one.</summary>
    public static string Copy(ReachHint hint, string? replyNumber) => hint switch
    {
        ReachHint.PhoneNeedsVerification => "Add and verify your phone number so the assistant can text you.",
        ReachHint.PhoneUnverified => "Verify your phone number so the assistant can text you.",
        ReachHint.SmsNotEnabled => "Texts are off in SMS settings. Turn them on so the assistant can text you.",
        _ => string.IsNullOrWhiteSpace(replyNumber)
            ? "Your carrier paused texts from the assistant. Text START to the assistant's number to turn them back on."
            : $"Your carrier paused texts from the assistant. Text START to {replyNumber} to turn them back on.",
    };
}

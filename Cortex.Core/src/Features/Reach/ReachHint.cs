namespace Cortex.Core.Features.Reach;

/// <summary>Why a texting channel can't reach the user yet.</summary>
public enum ReachHint
{
    /// <summary>No phone number is saved.</summary>
    PhoneNeedsVerification,
    /// <summary>A number is saved but not verified.</summary>
    PhoneUnverified,
    /// <summary>Texts are turned off in SMS settings.</summary>
    SmsNotEnabled,
    /// <summary>The carrier stopped texts until the user confirms by text.</summary>
    SmsBlocked,
}

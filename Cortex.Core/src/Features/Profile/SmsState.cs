namespace Cortex.Core.Features.Profile;

/// <summary>
/// The account's texting state as the server keeps it. Null flags are unset on the server.
/// </summary>
public sealed record SmsState(
    bool? PhoneVerified = null,
    bool? SmsEnabled = null,
    bool? SmsConversationalEnabled = null,
    DateTimeOffset? SmsCarrierBlockedAt = null,
    string? SmsReplyNumber = null);

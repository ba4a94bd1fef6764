namespace Cortex.Core.Features.Profile;

/// <summary>The signed-in user's profile as the server returns it.</summary>
public sealed record UserProfile(
    string? Name = null,
    string? Phone = null,
    string? PersonaRoles = null,
    bool IsAnonymous = false,
    string? DefaultRideApp = null,
    SmsState? Sms = null);

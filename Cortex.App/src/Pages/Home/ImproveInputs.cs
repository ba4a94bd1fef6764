namespace Cortex.App.Pages.Home;

/// <summary>
/// What Home's improvement cards are decided from: the assistant's texting number, the user's
/// remembered treatments (read through <see cref="Setting"/> each time, so a dismissal shows at
/// once), whether there is an account, whether the phone is verified (null when unknown), and
/// whether the debug menu is on.
/// </summary>
public sealed record ImproveInputs(
    string? SmsReplyNumber,
    Func<string, string?> Setting,
    bool HasAccount,
    bool? PhoneVerified,
    bool DebugMenu)
{
    public static ImproveInputs From(string? smsReplyNumber, Func<string, string?> setting, bool hasAccount, bool? phoneVerified, bool debugMenu)
        => new(smsReplyNumber, setting, hasAccount, phoneVerified, debugMenu);

    /// <summary>
    /// The cards to offer, in order: verify a phone known to be unverified, set up the briefing
    /// until it is done, save the assistant's number when there is one. A dismissed kind is left
    /// out; the briefing card needs an account, as does the phone card.
    /// </summary>
    public IReadOnlyList<ImproveCardKind> Cards
    {
        get
        {
            var cards = new List<ImproveCardKind>();
            if (HasAccount && PhoneVerified == false && !Dismissed(ImproveCardKind.VerifyPhone))
                cards.Add(ImproveCardKind.VerifyPhone);
            if (HasAccount && Setting("cortex_briefing_nudge_completed") != "true" && !Dismissed(ImproveCardKind.BriefingReminder))
                cards.Add(ImproveCardKind.BriefingReminder);
            if (!string.IsNullOrWhiteSpace(SmsReplyNumber) && !Dismissed(ImproveCardKind.AddContact))
                cards.Add(ImproveCardKind.AddContact);
            return cards;
        }
    }

    private bool Dismissed(ImproveCardKind kind) => Setting(ImproveNudges.DismissKey(kind)) == "true";
}

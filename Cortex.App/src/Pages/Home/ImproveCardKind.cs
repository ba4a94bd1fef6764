namespace Cortex.App.Pages.Home;

/// <summary>The kinds of Home's improvement cards: verify your phone, set up the briefing, connect your accounts, save the assistant's number.</summary>
public enum ImproveCardKind
{
    AddContact,
    VerifyPhone,
    BriefingReminder,
    ConnectReminder,
}

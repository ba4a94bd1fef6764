namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>
/// The account at the head of the You leaf: who it is, the avatar's photo or initials, how much of the profile is filled
/// in (0 to 1) and that said in words ("3 of 5 details").
/// </summary>
public sealed record PersonalizeTreeAccountRow(string Name, string Email, string Initials, string? PhotoUrl, double Progress, string DetailsFilled);

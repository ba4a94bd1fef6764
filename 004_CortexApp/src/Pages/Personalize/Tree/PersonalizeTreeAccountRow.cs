namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>The account at the head of the You leaf: who it is, the avatar's photo or initials, and how much of the profile is filled in (0 to 1).</summary>
public sealed record PersonalizeTreeAccountRow(string Name, string Email, string Initials, string? PhotoUrl, double Progress);

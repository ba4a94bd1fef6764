using Cortex.Core.Features.Today;

namespace Cortex.App.Pages.Home;

/// <summary>One thing on the Today card that needs the user: a suggested action and the line under it.</summary>
public sealed record TodayActionRow(string Id, string Title, string? Detail)
{
    public static TodayActionRow From(TodayAction action) => new(action.Id, action.Title, action.Detail);

    public string Text => Title;

    /// <summary>Why it needs the user: the line under it; empty when there is none.</summary>
    public string Reason => Detail ?? string.Empty;

    public bool HasReason => Reason.Length > 0;

    /// <summary>What a screen reader says for the row: the action, then why.</summary>
    public string Spoken => HasReason ? $"{Text}, {Reason}" : Text;
}

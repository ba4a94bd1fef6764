using Cortex.Core.Features.Today;

namespace Cortex.App.Pages.Home;

/// <summary>One thing on the Today card that needs the user: a suggested action and the line under it.</summary>
public sealed record TodayActionRow(string Id, string Title, string? Detail)
{
    public static TodayActionRow From(TodayAction action) => new(action.Id, action.Title, action.Detail);
}

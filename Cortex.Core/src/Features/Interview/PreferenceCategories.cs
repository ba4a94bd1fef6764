namespace Cortex.Core.Features.Interview;

/// <summary>Category names on the wire and on screen.</summary>
public static class PreferenceCategories
{
    public static string Label(PreferenceCategory category) => category switch
    {
        PreferenceCategory.Communication => "Communication",
        PreferenceCategory.Schedule => "Schedule",
        PreferenceCategory.Work => "Work",
        PreferenceCategory.Accessibility => "Accessibility",
        PreferenceCategory.HouseholdAndSafety => "Household & safety",
        _ => "Other",
    };

    /// <summary>"household_and_safety" gives HouseholdAndSafety; an unknown or missing name gives Other.</summary>
    public static PreferenceCategory Parse(string? wire) =>
        Enum.TryParse<PreferenceCategory>((wire ?? "").Replace("_", ""), ignoreCase: true, out var category)
            ? category
            : PreferenceCategory.Other;
}

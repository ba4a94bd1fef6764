namespace Cortex.Core.Features.Interview;

/// <summary>The group a stored answer belongs to; server categories not listed read as Other.</summary>
public enum PreferenceCategory
{
    Communication,
    Schedule,
    Work,
    Accessibility,
    HouseholdAndSafety,
    Other,
}

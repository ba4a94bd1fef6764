using Cortex.App.Shared;

namespace Cortex.App.Pages.Personalize;

/// <summary>The Personalize hub's index: the list of sections and the query that filters it.</summary>
public sealed class PersonalizeIndexViewModel : ObservableObject
{
    private string query = string.Empty;

    /// <summary>What the index is filtered by; empty shows every section.</summary>
    public string Query { get => query; set => Set(ref query, value ?? string.Empty); }
}

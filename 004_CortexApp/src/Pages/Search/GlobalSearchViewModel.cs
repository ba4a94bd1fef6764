using Cortex.App.Shared;

namespace Cortex.App.Pages.Search;

/// <summary>The search across the app's settings.</summary>
public sealed class GlobalSearchViewModel : ObservableObject
{
    private readonly IReadOnlyList<GlobalSearchSetting> settings;
    private readonly Func<NavTarget, bool> listed;
    private string query = string.Empty;

    /// <param name="listed">Whether a setting's target has a page; a setting without one is not found. Asked only of
    /// the settings whose title the query names.</param>
    public GlobalSearchViewModel(IReadOnlyList<GlobalSearchSetting> settings, Func<NavTarget, bool>? listed = null)
    {
        this.settings = settings;
        this.listed = listed ?? (_ => true);
    }

    public string Query { get => query; set => Set(ref query, value ?? string.Empty); }

    /// <summary>
    /// The one setting a query names: an exact title, else the only title that holds the text.
    /// Null when nothing or more than one setting matches.
    /// </summary>
    public NavTarget? TopSetting(string text)
    {
        var wanted = text.Trim();
        if (wanted.Length == 0) return null;
        var exact = settings.FirstOrDefault(setting => string.Equals(setting.Title, wanted, StringComparison.CurrentCultureIgnoreCase) && listed(setting.Target));
        if (exact is not null) return exact.Target;
        var matches = settings.Where(setting => setting.Title.Contains(wanted, StringComparison.CurrentCultureIgnoreCase) && listed(setting.Target)).Take(2).ToList();
        return matches.Count == 1 ? matches[0].Target : null;
    }
}

using Cortex.App.Shared;

namespace Cortex.App.Pages.Personalize;

/// <summary>
/// Personalize: an index of sections and, at most, one section open over it. Sections are named by
/// key ("personal", "connected-apps", "offline", ...) and built once, on first use. A page is its view model: a
/// <see cref="PersonalizeViewModel"/> is started when opened and let go when forgotten, any other is shown as it is.
/// </summary>
public sealed class PersonalizeHubViewModel : ObservableObject
{
    private readonly Func<string, object?> build;
    private readonly Dictionary<string, object> pages = new();
    private string? openKey;
    private object? open;

    /// <param name="build">Builds the page for a key; null for a key the hub does not know.</param>
    public PersonalizeHubViewModel(Func<string, object?> build) => this.build = build;

    public PersonalizeIndexViewModel Index { get; } = new();

    /// <summary>The key of the open section; null while the index shows.</summary>
    public string? OpenKey { get => openKey; private set => Set(ref openKey, value); }

    /// <summary>The open section's page; null while the index shows.</summary>
    public object? Current { get => open; private set => Set(ref open, value); }

    /// <summary>The page for a key, built on first use; null for a key the hub does not know.</summary>
    public object? PageFor(string key)
    {
        if (pages.TryGetValue(key, out var page)) return page;
        page = build(key);
        if (page is not null) pages[key] = page;
        return page;
    }

    /// <summary>
    /// Whether a target's key has a page here: what the search finds and the Studio rail lists. Building a page is
    /// the only way to know, so it is asked only where an answer is needed.
    /// </summary>
    public bool HasPage(NavTarget target) => target.Id is { } key && PageFor(key) is not null;

    /// <summary>Opens a section; false, and nothing changes, for a key the hub does not know.</summary>
    public bool Open(string key)
    {
        if (PageFor(key) is not { } page) return false;
        (page as PersonalizeViewModel)?.Start();
        Current = page;
        OpenKey = key;
        return true;
    }

    /// <summary>Back to the index.</summary>
    public void Back()
    {
        Current = null;
        OpenKey = null;
    }

    /// <summary>
    /// Drops a built page so the next use builds it afresh; an open one is rebuilt in place.
    /// </summary>
    public void Forget(string key)
    {
        if (!pages.Remove(key, out var page)) return;
        (page as IDisposable)?.Dispose();
        if (openKey == key) Open(key);
    }
}

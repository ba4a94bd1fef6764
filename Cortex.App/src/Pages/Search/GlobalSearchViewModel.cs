using Cortex.App.Shared;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Models;

namespace Cortex.App.Pages.Search;

/// <summary>The search across the app's settings, past calls and conversations.</summary>
public sealed class GlobalSearchViewModel : ObservableObject
{
    private readonly IReadOnlyList<GlobalSearchSetting> settings;
    private readonly Func<NavTarget, bool> listed;
    private readonly CallHistoryStore? calls;
    private readonly NotetakeHistoryStore? conversations;
    private readonly Action<Action> marshal;
    private string query = string.Empty;
    private IReadOnlyList<object> foundCalls = [];
    private IReadOnlyList<object> foundConversations = [];
    private int searches;

    /// <param name="listed">Whether a setting's target has a page; a setting without one is not found. Asked only of
    /// the settings whose title the query names.</param>
    /// <param name="calls">The call history Recent reads: the server's calls matching the query are the Calls.</param>
    /// <param name="conversations">The notes history: its sessions narrowed by the query are the Conversations.</param>
    /// <param name="marshal">Hands the stores' answers to the UI thread; inline by default.</param>
    public GlobalSearchViewModel(IReadOnlyList<GlobalSearchSetting> settings, Func<NavTarget, bool>? listed = null,
        CallHistoryStore? calls = null, NotetakeHistoryStore? conversations = null, Action<Action>? marshal = null)
    {
        this.settings = settings;
        this.listed = listed ?? (_ => true);
        this.calls = calls;
        this.conversations = conversations;
        this.marshal = marshal ?? (action => action());
    }

    /// <summary>The query; a new one asks the stores for its calls and conversations.</summary>
    public string Query
    {
        get => query;
        set
        {
            if (Set(ref query, value ?? string.Empty)) _ = FindAsync(query.Trim());
        }
    }

    /// <summary>
    /// The results, grouped: the settings whose title holds the query, the calls and the conversations it finds.
    /// A section with nothing in it is left out.
    /// </summary>
    public IReadOnlyList<SearchSection> Sections
    {
        get
        {
            var text = query.Trim();
            if (text.Length == 0) return [];
            var named = settings.Where(setting => setting.Title.Contains(text, StringComparison.CurrentCultureIgnoreCase)
                && listed(setting.Target)).ToList<object>();
            return new SearchSection[]
            {
                new(SearchKind.Settings, "Settings", named),
                new(SearchKind.Call, "Calls", foundCalls),
                new(SearchKind.Conversation, "Conversations", foundConversations),
            }.Where(section => section.Items.Count > 0).ToList();
        }
    }

    /// <summary>What a picked result opens: a setting its page, a call its record, a conversation its note.</summary>
    public static NavTarget? TargetOf(object item) => item switch
    {
        GlobalSearchSetting setting => setting.Target,
        CallRecord call => new NavTarget("call", call.Id.ToString()),
        NotetakeSessionSummary conversation => new NavTarget("note", conversation.Id),
        _ => null,
    };

    /// <summary>The words a result is listed by.</summary>
    public static string Label(object item) => item switch
    {
        GlobalSearchSetting setting => setting.Title,
        CallRecord call => call.Title is { Length: > 0 } title ? title
            : call.Summary ?? call.StartTime.ToLocalTime().ToString("g", System.Globalization.CultureInfo.CurrentCulture),
        NotetakeSessionSummary conversation => conversation.Title is { Length: > 0 } title ? title : "Untitled",
        _ => item.ToString() ?? string.Empty,
    };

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

    /// <summary>Asks both stores at once; only the latest query's answers are kept, and a store that fails finds nothing.</summary>
    private async Task FindAsync(string text)
    {
        var search = Interlocked.Increment(ref searches);
        var callsFound = Found(calls is null || text.Length == 0 ? null
            : async () => (await calls.SearchAsync(text).ConfigureAwait(false)).ToList<object>());
        var conversationsFound = Found(conversations is null || text.Length == 0 ? null : async () =>
        {
            await conversations.LoadSessionsAsync(text).ConfigureAwait(false);
            return conversations.Sessions.ToList<object>();
        });
        await Task.WhenAll(callsFound, conversationsFound).ConfigureAwait(false);
        marshal(() =>
        {
            if (search != Volatile.Read(ref searches)) return;
            foundCalls = callsFound.Result;
            foundConversations = conversationsFound.Result;
            Raise(nameof(Sections));
        });
    }

    private static async Task<IReadOnlyList<object>> Found(Func<Task<List<object>>>? find)
    {
        if (find is null) return [];
        try
        {
            return await find().ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            return [];
        }
    }
}

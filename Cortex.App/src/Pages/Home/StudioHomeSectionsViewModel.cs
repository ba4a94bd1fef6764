using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.App.Shell.Studio;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Profile;

namespace Cortex.App.Pages.Home;

/// <summary>
/// One thing that needs the user, with its way forward. This is an app that has stopped
/// working, with its logo and <c>Sign In Again</c>, or account details that are still missing.
/// </summary>
public sealed record StudioNeedsYouCard(
    string Id,
    string Eyebrow,
    Tone EyebrowTone,
    string Title,
    AppLogo? Logo,
    string Action,
    ICommand Command)
{
    /// <summary>
    /// Whether a logo is drawn for this card at all. Phone and email cards have none, and that
    /// says something on its own: they are your details, not something broken.
    /// </summary>
    public bool HasLogo => Logo != null;
}

/// <summary>
/// One suggestion as a chip. <see cref="Title"/> is its prompt without a trailing full stop.
/// </summary>
public sealed record StudioPromptChip(SuggestionRow Row)
{
    /// <summary>The chip as the card reads it, without the period.</summary>
    public string Title => Row.Prompt.EndsWith('.') ? Row.Prompt[..^1] : Row.Prompt;
}

/// <summary>
/// The sections of Studio's home, decided from state the app already has.
/// </summary>
public sealed class StudioHomeSectionsViewModel : ObservableObject
{
    private readonly HomeViewModel home;
    private readonly ConnectorStore connectors;
    private readonly ProfileStore profile;
    private readonly Func<bool> hasAccount;
    private readonly Action<StudioPage> open;
    private bool showsReady;
    private IReadOnlyList<StudioNeedsYouCard> needsYou = Array.Empty<StudioNeedsYouCard>();
    private IReadOnlyList<StudioPromptChip> prompts = Array.Empty<StudioPromptChip>();

    /// <param name="ui">
    /// Runs a continuation on the UI thread. The stores may report their changes off it.
    /// </param>
    public StudioHomeSectionsViewModel(
        HomeViewModel home,
        ConnectorStore connectors,
        ProfileStore profile,
        Func<bool> hasAccount,
        Action<StudioPage> open,
        Action<Action> ui)
    {
        this.home = home;
        this.connectors = connectors;
        this.profile = profile;
        this.hasAccount = hasAccount;
        this.open = open;

        // Sent through the same command as a suggestion picked on Home.
        PickCommand = new RelayCommand<StudioPromptChip>(chip =>
        {
            // The command parameter may arrive null, for example before a binding resolves.
            if (chip != null)
            {
                home.SuggestCommand.Execute(chip.Row);
            }
        });

        // Connector and profile changes may arrive off the UI thread.
        connectors.Changed += () => ui(ReflectNeedsYou);
        profile.Changed += () => ui(ReflectNeedsYou);

        // Prompts follow the pinned suggestions and the suggestion pool.
        home.Suggestions.Rows.CollectionChanged += OnPromptsChanged;
        home.PropertyChanged += OnHomeChanged;
        // Both sections are computed once here so that they hold state before any store or home
        // change arrives.
        ReflectNeedsYou();
        ReflectPrompts();
    }

    /// <summary>Every app that has stopped working, in connector order.</summary>
    public IReadOnlyList<StudioNeedsYouCard> NeedsYou
    {
        get => needsYou;
        private set
        {
            // CardComparer ignores Logo, EyebrowTone and Command. A recomputed list that reads the
            // same therefore keeps the existing cards and their earlier commands, and raises
            // nothing. Default record equality would never match here, because every call to
            // Problems makes fresh commands.
            if (value.SequenceEqual(needsYou, CardComparer.Instance)) return;
            needsYou = value;
            Raise(nameof(NeedsYou));
            Raise(nameof(HasNeedsYou));
            Raise(nameof(ShowsNeedsYou));
        }
    }

    public bool HasNeedsYou => needsYou.Count > 0;

    /// <summary>Nothing is amiss: every connection works and the account is complete.</summary>
    public bool ShowsReady
    {
        get => showsReady;
        private set
        {
            // ShowsNeedsYou is derived from ShowsReady, so it is raised whenever ShowsReady
            // changes.
            if (Set(ref showsReady, value)) Raise(nameof(ShowsNeedsYou));
        }
    }

    public bool ShowsNeedsYou => HasNeedsYou || ShowsReady;

    /// <summary>Prompts shown on home: the pinned suggestions first, then the pool.</summary>
    public IReadOnlyList<StudioPromptChip> Prompts
    {
        get => prompts;
        private set
        {
            // Record equality compares each chip's Row, so a rebuilt but identical list raises
            // nothing.
            if (value.SequenceEqual(prompts)) return;
            prompts = value;
            Raise(nameof(Prompts));
            Raise(nameof(HasPrompts));
        }
    }

    public bool HasPrompts => prompts.Count > 0;

    public RelayCommand<StudioPromptChip> PickCommand { get; }

    /// <summary>Re-reads the inputs the cards are decided from.</summary>
    public void Refresh() => ReflectNeedsYou();

    /// <summary>
    /// The account's cards, decided from its inputs rather than off an event, so the
    /// arithmetic is the same wherever it is called from and testable without the stores it
    /// reads: an app that has stopped working leads, with its own reconnect; a card for a
    /// missing phone number follows.
    /// </summary>
    /// <param name="reconnect">
    /// The live handoff. Card commands are created here rather than stored, so a vanished
    /// card takes its command with it. <paramref name="connecting"/> disables the reconnect
    /// while a connection is under way.
    /// </param>
    public static IReadOnlyList<StudioNeedsYouCard> Problems(
        bool hasAccount,
        IEnumerable<ConnectorRow> apps,
        UserProfile? account,
        string displayName,
        Action<ConnectorRow> reconnect,
        Action openAccount,
        Func<bool>? connecting = null)
    {
        // Without an account there are no cards, and Ready is false as well, so the section shows
        // nothing.
        if (!hasAccount)
        {
            return Array.Empty<StudioNeedsYouCard>();
        }

        var cards = apps
            .Where(app => app.NeedsReauth)
            .Select(app =>
            {
                // The "app-" prefix keeps app ids apart from the "phone" card's id, which
                // CardComparer relies on.
                var id = "app-" + app.Backend.Urn;
                var logo = AppLogo.ForConnector(
                    app.Name,
                    ConnectorStore.ProviderSlug(app.Backend),
                    app.Backend.Urn,
                    app.Id,
                    app.Backend.IconUrl);
                return new StudioNeedsYouCard(
                    id,
                    string.Format(CultureInfo.CurrentCulture, "{0} · signed out", app.Name),
                    Tone.Warning,
                    "Sign In Again",
                    logo,
                    "Reconnect",
                    new RelayCommand(
                        () => reconnect(app),
                        () => connecting?.Invoke() != true));
            })
            .ToList();

        // A null profile adds no card. Only a blank or whitespace phone does.
        if (account is not null && string.IsNullOrWhiteSpace(account.Phone))
        {
            // The middle entry is always false in this branch, so the count runs from 0 to 2 of 3.
            // With a display name and blank roles, the eyebrow reads "{title} · 1 of 3 details".
            bool[] details =
            [
                !string.IsNullOrWhiteSpace(displayName),
                false,
                !string.IsNullOrWhiteSpace(account.PersonaRoles),
            ];
            // No logo: account details are plain facts, and the eyebrow carries the subject.
            cards.Add(new StudioNeedsYouCard(
                "phone",
                string.Format(
                    CultureInfo.CurrentCulture,
                    // The page's own title: the card leads to Account.
                    "{0} · {1} of {2} details",
                    StudioPages.Title(StudioPage.Account),
                    details.Count(filled => filled),
                    details.Length),
                Tone.Secondary,
                "Add Your Phone",
                null,
                "Add phone",
                new RelayCommand(openAccount)));
        }

        return cards;
    }

    /// <summary>
    /// Whether the nothing-needs-you beat shows: every connection is healthy and the account
    /// is complete. Held back while any of that is unknown — loading, errored, or unread.
    /// </summary>
    public static bool Ready(bool hasAccount, bool appsLoading, bool appsUnread, int problems)
        => hasAccount && !appsLoading && !appsUnread && problems == 0;

    /// <summary>
    /// The card strip's prompts from the two lists <see cref="HomeViewModel"/> keeps.
    /// Pinned ones first and in their order; the pool then fills past them, dropping a
    /// prompt rather than showing it twice.
    /// </summary>
    public static IReadOnlyList<StudioPromptChip> Chips(
        IEnumerable<SuggestionRow> pinned,
        IEnumerable<SuggestionRow> pool)
    {
        // Pinned is materialized once because Any walks it for every pool row. Prompts match by
        // ordinal string equality. For example, pinned [A] with pool [B, A] gives A, B. Repeats
        // within either list are kept.
        var shown = pinned.ToList();
        return
        [
            .. shown.Concat(pool.Where(row => !shown.Any(pin => pin.Prompt == row.Prompt)))
                .Select(row => new StudioPromptChip(row)),
        ];
    }

    private void ReflectNeedsYou()
    {
        // hasAccount is read once so that the cards and Ready are decided from the same answer.
        var account = hasAccount();
        NeedsYou = Problems(
            account,
            connectors.Rows,
            profile.Profile,
            profile.DisplayName,
            // Runs in the background; the card does not wait for it.
            app => connectors.ConnectAsync(app.Backend, "nudge", default),
            () => open(StudioPage.Account),
            () => connectors.ConnectingUrn != null);
        // The cards that remain re-ask whether a connection is under way.
        foreach (var card in needsYou)
        {
            (card.Command as RelayCommand)?.RaiseCanExecuteChanged();
        }

        // The phone card counts as a problem too, so a missing phone also keeps Ready off.
        ShowsReady = Ready(
            account,
            connectors.IsLoading,
            connectors.ErrorMessage != null && connectors.Rows.Count == 0,
            needsYou.Count);
    }

    private void ReflectPrompts() => Prompts = Chips(home.Suggestions.Rows, home.SuggestionPool);

    private void OnPromptsChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        => ReflectPrompts();

    private void OnHomeChanged(object? sender, PropertyChangedEventArgs e)
    {
        // An empty or missing name means every property may have changed.
        if (e.PropertyName is nameof(HomeViewModel.SuggestionPool) or "" or null)
        {
            ReflectPrompts();
        }
    }

    private sealed class CardComparer : IEqualityComparer<StudioNeedsYouCard>
    {
        public static readonly CardComparer Instance = new();

        public bool Equals(StudioNeedsYouCard? x, StudioNeedsYouCard? y)
            => x is not null && y is not null
            && x.Id == y.Id && x.Eyebrow == y.Eyebrow && x.Title == y.Title && x.Action == y.Action;

        /// <summary>
        /// Equal cards share an Id, so hashing the Id alone stays consistent with Equals.
        /// </summary>
        public int GetHashCode(StudioNeedsYouCard card) => card.Id.GetHashCode(StringComparison.Ordinal);
    }
}

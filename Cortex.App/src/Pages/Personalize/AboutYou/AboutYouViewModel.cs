/*
 * Shows and edits the profile section of the Account page: name, phone and roles from
 * ProfileStore, preference sections from PreferencesStore and fact rows from ProfileGraphStore.
 * The constructor subscribes to each store's Changed event, and the handlers post their work
 * through the UiThread helper. Dispose must be called to remove those subscriptions. Rebuild
 * reuses preference row view models keyed by field name, then applies the Query text to the rows
 * and the facts. Commands handle name editing, the optional start-over reset and account deletion,
 * each through its own confirmation or editing flag.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.App.Pages.Personalize.Adapters;
using Cortex.Core.Features.DoNotCall;
using Cortex.Core.Features.Interview;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.ProfileGraph;

namespace Cortex.App.Pages.Personalize.AboutYou;

/// <summary>The Account page's profile section: name, phone, roles, fact rows and the
/// assistant's stored answers.</summary>
public sealed class AboutYouViewModel : ObservableObject, IDisposable
{
    private readonly ProfileStore profile;
    private readonly PreferencesStore preferences;
    private readonly ProfileGraphStore graph;
    private readonly INavigator navigator;
    /// <summary>
    /// Optional; when null, StartOverCommand is disabled, CanStartOver is false and StartOverAsync
    /// returns at once.
    /// </summary>
    private readonly Func<CancellationToken, Task>? resetAnswers;
    /// <summary>
    /// When false, Load skips preferences, IsLoading, IsEmpty and NoMatches are always false, and
    /// ErrorMessage only reports profile.LastError.
    /// </summary>
    private readonly bool showsAdvanced;
    /// <summary>
    /// Keeps row view models across rebuilds so a field seen again is refreshed in place rather
    /// than recreated; keys are ordinal, so names that differ only in case are separate rows.
    /// </summary>
    private readonly Dictionary<string, PreferenceRowViewModel> rowsByField = new(StringComparer.Ordinal);
    private readonly UiThread ui = new();
    private string _query = "";
    private string _nameDraft = "";
    private bool _isEditingName;
    private bool _isSavingName;
    private bool _confirmingStartOver;
    private bool _isResetting;
    private bool _confirmingDelete;
    private string? resetError;

    public AboutYouViewModel(ProfileStore profile, PreferencesStore preferences, ProfileGraphStore graph,
        INavigator navigator, Func<CancellationToken, Task>? resetAnswers = null, bool showsAdvanced = false)
    {
        this.profile = profile;
        this.preferences = preferences;
        this.graph = graph;
        this.navigator = navigator;
        this.resetAnswers = resetAnswers;
        this.showsAdvanced = showsAdvanced;
        // The stores hold a reference to this instance through these handlers until Dispose
        // removes them.
        profile.Changed += OnProfileChanged;
        preferences.Changed += OnPreferencesChanged;
        graph.Changed += OnGraphChanged;

        EditNameCommand = new RelayCommand(() => { NameDraft = profile.DisplayName ?? ""; IsEditingName = true; });
        CancelNameCommand = new RelayCommand(() => IsEditingName = false);
        // Enabled only for a non-blank draft while no save runs; the NameDraft and IsSavingName
        // setters raise CanExecuteChanged so this check is re-evaluated.
        SaveNameCommand = new RelayCommand(() => _ = SaveNameAsync(),
            () => NameDraft.Trim().Length > 0 && !IsSavingName);
        OpenPhoneCommand = new RelayCommand(() =>
            navigator.Open(new NavTarget("verify-phone")));
        OpenRolesCommand = new RelayCommand(() =>
            navigator.Open(new NavTarget("personalize", "roles")));
        // Only opens the confirmation; the reset itself runs from ConfirmStartOverCommand.
        StartOverCommand = new RelayCommand(
            () => ConfirmingStartOver = true,
            () => resetAnswers != null && !IsResetting);
        CancelStartOverCommand = new RelayCommand(() => ConfirmingStartOver = false);
        // Has no CanExecute check; StartOverAsync itself returns when resetAnswers is null.
        ConfirmStartOverCommand = new RelayCommand(() => _ = StartOverAsync());
        DeleteAccountCommand = new RelayCommand(() => ConfirmingDelete = true, () => !IsDeleting);
        CancelDeleteCommand = new RelayCommand(() => ConfirmingDelete = false);
        ConfirmDeleteCommand = new RelayCommand(() => _ = DeleteAsync(), () => !IsDeleting);
        RetryCommand = new RelayCommand(Load);
        // Builds from whatever the preferences store already holds; loading is started only by
        // Load or RetryCommand.
        Rebuild();
    }

    public ObservableCollection<AboutYouSectionViewModel> Sections { get; } = [];
    public ObservableCollection<FactRowViewModel> Facts { get; } = [];

    public string Query
    {
        get => _query;
        // Only a real change triggers Refilter, which sets row visibility and rebuilds the fact
        // list.
        set { if (!Set(ref _query, value)) return; Refilter(); }
    }

    public ICommand EditNameCommand { get; }
    public ICommand CancelNameCommand { get; }
    public RelayCommand SaveNameCommand { get; }
    public ICommand OpenPhoneCommand { get; }
    public ICommand OpenRolesCommand { get; }
    public RelayCommand StartOverCommand { get; }
    public ICommand CancelStartOverCommand { get; }
    public ICommand ConfirmStartOverCommand { get; }
    public RelayCommand DeleteAccountCommand { get; }
    public ICommand CancelDeleteCommand { get; }
    public RelayCommand ConfirmDeleteCommand { get; }
    public ICommand RetryCommand { get; }

    public string Name => profile.DisplayName ?? "add name";
    public bool HasName => profile.DisplayName != null;
    public string Phone => string.IsNullOrEmpty(profile.Profile?.Phone)
        ? "add phone"
        : PhoneNumber.Display(profile.Profile!.Phone);
    public bool HasPhone => !string.IsNullOrEmpty(profile.Profile?.Phone);
    public bool IsPhoneVerified => profile.Sms?.PhoneVerified == true;
    public string PhoneStatus => IsPhoneVerified ? "Verified" : "Not verified";
    public bool ShowsPhoneStatus => HasPhone;
    public string PhoneAction => "Verify";
    public bool ShowsPhoneAction => profile.Profile is not null && !IsPhoneVerified;
    /// <summary>
    /// Adds a space after each comma and then collapses doubled spaces once: "a,b, c" becomes "a,
    /// b,  c" and then "a, b, c".
    /// </summary>
    public string Roles => string.IsNullOrWhiteSpace(profile.Profile?.PersonaRoles)
        ? "add roles"
        : profile.Profile!.PersonaRoles!.Replace(",", ", ").Replace("  ", " ");
    public bool HasRoles => !string.IsNullOrWhiteSpace(profile.Profile?.PersonaRoles);
    public bool ShowsAdvanced => showsAdvanced;
    /// <summary>
    /// True only while no preference row exists yet, so a reload over existing rows keeps showing
    /// them.
    /// </summary>
    public bool IsLoading => showsAdvanced && preferences.IsLoading && rowsByField.Count == 0;
    /// <summary>
    /// In advanced mode the first non-null of the preferences error, the start-over error and the
    /// profile error is shown, so a failed reset is hidden while preferences.ErrorMessage is set.
    /// </summary>
    public string? ErrorMessage => showsAdvanced ? preferences.ErrorMessage ?? resetError ?? profile.LastError : profile.LastError;
    public bool HasError => ErrorMessage != null;
    /// <summary>
    /// Empty means no stored preferences, not loading and no query; a query that hides every row
    /// reports NoMatches instead.
    /// </summary>
    public bool IsEmpty => showsAdvanced && !preferences.IsLoading && preferences.Preferences.Count == 0 && Query.Length == 0;
    public bool NoMatches => showsAdvanced && Query.Length > 0 && Sections.All(s => !s.IsVisible);
    public bool HasSections => Sections.Any(s => s.IsVisible);
    public bool ShowsConstellation => false;
    public bool ConstellationIsEmpty => Facts.Count == 0 && !graph.IsLoading;
    public string ConstellationEmptyTitle => Query.Length > 0 ? "No stars match" : "Nothing mapped yet";
    public string ConstellationEmptyMessage => Query.Length > 0
        ? "Nothing in your constellation mentions that. Try a name, a place, or a single word."
        : "Connect an account and the assistant will start working out how you like things — quietly, in the background.";
    public bool CanStartOver => showsAdvanced && resetAnswers != null;
    public string StartOverLabel => IsResetting ? "saving…" : "Start over";
    public bool IsDeleting => profile.IsDeleting;
    public string DeleteButtonLabel => IsDeleting ? "Deleting…" : "Delete my account";
    public string? DeleteError => profile.DeleteError;
    public bool HasDeleteError => DeleteError != null;
    public string SaveNameLabel => IsSavingName ? "saving…" : "save";

    public string NameDraft
    {
        get => _nameDraft;
        set { if (Set(ref _nameDraft, value)) SaveNameCommand.RaiseCanExecuteChanged(); }
    }

    public bool IsEditingName
    {
        get => _isEditingName;
        private set => Set(ref _isEditingName, value);
    }

    public bool IsSavingName
    {
        get => _isSavingName;
        private set
        {
            if (!Set(ref _isSavingName, value)) return;
            Raise(nameof(SaveNameLabel));
            SaveNameCommand.RaiseCanExecuteChanged();
        }
    }

    public bool ConfirmingStartOver
    {
        get => _confirmingStartOver;
        private set => Set(ref _confirmingStartOver, value);
    }

    public bool IsResetting
    {
        get => _isResetting;
        private set
        {
            if (!Set(ref _isResetting, value)) return;
            Raise(nameof(StartOverLabel));
            StartOverCommand.RaiseCanExecuteChanged();
        }
    }

    public bool ConfirmingDelete
    {
        get => _confirmingDelete;
        private set => Set(ref _confirmingDelete, value);
    }

    /// <summary>
    /// The returned tasks are discarded; the page updates from the stores' Changed events.
    /// </summary>
    public void Load()
    {
        _ = profile.LoadAsync();
        if (!showsAdvanced)
            return;
        _ = preferences.LoadAsync();
    }

    public void Dispose()
    {
        profile.Changed -= OnProfileChanged;
        preferences.Changed -= OnPreferencesChanged;
        graph.Changed -= OnGraphChanged;
    }

    /// <summary>
    /// Editing closes only when UpdateAsync reports success; otherwise the trimmed draft stays in
    /// the open editor so the user can retry.
    /// </summary>
    private async Task SaveNameAsync()
    {
        IsSavingName = true;
        var success = await profile.UpdateAsync(new ProfileUpdate().Name(NameDraft.Trim()));
        IsSavingName = false;
        if (success)
            IsEditingName = false;
    }

    /// <summary>
    /// Clears the previous reset error before starting, so a retry does not show stale text while
    /// it runs.
    /// </summary>
    private async Task StartOverAsync()
    {
        if (resetAnswers is null)
            return;
        ConfirmingStartOver = false;
        IsResetting = true;
        resetError = null;
        Raise(nameof(ErrorMessage)); Raise(nameof(HasError));
        try
        {
            // Passes CancellationToken.None, so the reset cannot be cancelled from this page.
            await resetAnswers(CancellationToken.None);
            // Clears the local preferences and reloads them, so the sections rebuild from fresh
            // data.
            preferences.ClearForLogout();
            await preferences.LoadAsync();
        }
        catch (Exception)
        {
            // A failure in either the reset or the reload produces this single message.
            resetError = "Couldn't start over. Check your connection and try again.";
            Raise(nameof(ErrorMessage)); Raise(nameof(HasError));
        }
        finally
        {
            // Runs on both success and failure, which re-enables StartOverCommand through the
            // IsResetting setter.
            IsResetting = false;
        }
    }

    /// <summary>
    /// Hides the confirmation first; navigation to the account-deleted page is posted only when
    /// DeleteAccountAsync returns true, and isAnonymous is false when no Profile is loaded.
    /// </summary>
    private async Task DeleteAsync()
    {
        ConfirmingDelete = false;
        if (await profile.DeleteAccountAsync(isAnonymous: profile.Profile?.IsAnonymous == true))
            ui.Post(() => navigator.Open(new NavTarget("account-deleted")));
    }

    /// <summary>
    /// Raises every property that reads from profile, plus CanExecuteChanged on both delete
    /// commands because their checks depend on IsDeleting.
    /// </summary>
    private void OnProfileChanged() => ui.Post(() =>
    {
        Raise(nameof(Name)); Raise(nameof(HasName)); Raise(nameof(Phone)); Raise(nameof(HasPhone));
        Raise(nameof(IsPhoneVerified)); Raise(nameof(PhoneStatus)); Raise(nameof(ShowsPhoneStatus));
        Raise(nameof(ShowsPhoneAction)); Raise(nameof(Roles)); Raise(nameof(HasRoles));
        Raise(nameof(ErrorMessage)); Raise(nameof(HasError));
        Raise(nameof(IsDeleting)); Raise(nameof(DeleteButtonLabel));
        Raise(nameof(DeleteError)); Raise(nameof(HasDeleteError));
        DeleteAccountCommand.RaiseCanExecuteChanged();
        ConfirmDeleteCommand.RaiseCanExecuteChanged();
    });
    /// <summary>
    /// Preference changes rebuild the sections and the facts; graph changes rebuild only the fact
    /// list.
    /// </summary>
    private void OnPreferencesChanged() => ui.Post(Rebuild);
    private void OnGraphChanged() => ui.Post(RebuildFacts);

    /// <summary>
    /// Creates new section objects on each pass but reuses rows: with existing rows a and b and
    /// incoming fields b and c, b is refreshed, c is created and a is dropped from rowsByField.
    /// </summary>
    private void Rebuild()
    {
        var seen = new HashSet<string>(StringComparer.Ordinal);
        Sections.Clear();
        foreach (var (category, items) in preferences.Sections)
        {
            var section = new AboutYouSectionViewModel(PreferenceCategories.Label(category), AboutYouText.CategoryGlyph(category));
            foreach (var item in items)
            {
                seen.Add(item.FieldName);
                if (!rowsByField.TryGetValue(item.FieldName, out var row))
                    rowsByField[item.FieldName] = row = new PreferenceRowViewModel(item, preferences);
                else
                    row.Refresh(item);
                section.Rows.Add(row);
            }
            Sections.Add(section);
        }
        // ToList takes a copy first, because removing keys while enumerating the dictionary would
        // throw.
        foreach (var stale in rowsByField.Keys.Where(k => !seen.Contains(k)).ToList())
            rowsByField.Remove(stale);
        RebuildFacts();
        // Reapplies the current Query to the new sections, which are built with no filter applied.
        Refilter();
        Raise(nameof(IsLoading)); Raise(nameof(ErrorMessage)); Raise(nameof(HasError)); Raise(nameof(IsEmpty));
    }

    /// <summary>
    /// Query is split on spaces with trimming and empty entries dropped, so "  rome  trip " gives
    /// two terms; with no terms, every fact node that is not a list pointer is listed.
    /// </summary>
    private void RebuildFacts()
    {
        // ToDictionary throws if two clusters share an Id.
        var clusterLabels = graph.Graph.Clusters
            .ToDictionary(c => c.Id, c => c.Label, StringComparer.Ordinal);
        var terms = Query.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        Facts.Clear();
        foreach (var node in graph.Graph.Nodes.Where(n => n.IsFact && !n.IsListPointer))
        {
            // A node whose cluster id has no matching cluster shows the raw id as its label.
            var clusterLabel = clusterLabels.GetValueOrDefault(node.Cluster, node.Cluster);
            var row = new FactRowViewModel(node, clusterLabel,
                id => { _ = graph.ForgetAsync(id); });
            if (terms.Length == 0 || row.Matches(terms))
                Facts.Add(row);
        }
        Raise(nameof(ShowsConstellation));
        Raise(nameof(ConstellationIsEmpty));
        Raise(nameof(ConstellationEmptyTitle));
        Raise(nameof(ConstellationEmptyMessage));
        Raise(nameof(NoMatches));
        Raise(nameof(ErrorMessage));
        Raise(nameof(HasError));
    }

    /// <summary>
    /// Preference rows are matched against the whole Query string, while RebuildFacts matches facts
    /// against the split terms; each section's own Refilter runs after its rows are updated.
    /// </summary>
    private void Refilter()
    {
        foreach (var section in Sections)
        {
            foreach (var row in section.Rows)
                row.IsVisible = row.Matches(Query);
            section.Refilter();
        }
        RebuildFacts();
        Raise(nameof(HasSections)); Raise(nameof(NoMatches)); Raise(nameof(IsEmpty));
    }
}

/// <summary>An assistant role answer's tappable choice.</summary>
public sealed class RoleOptionViewModel : ObservableObject
{
    private bool isSelected;

    /// <summary>
    /// Toggling is handed back to the owner, so rules that span all options, such as a selection
    /// limit, can be enforced there.
    /// </summary>
    public RoleOptionViewModel(string value, bool isFirst, Action<RoleOptionViewModel> toggle)
    {
        Value = value;
        IsFirst = isFirst;
        Title = AboutYouText.RoleTitle(value);
        Subtitle = AboutYouText.RoleSubtitle(value);
        ToggleCommand = new RelayCommand(() => toggle(this));
    }

    public string Value { get; }
    public bool IsFirst { get; }
    public string Title { get; }
    public string Subtitle { get; }
    public ICommand ToggleCommand { get; }

    public bool IsSelected
    {
        get => isSelected;
        set => Set(ref isSelected, value);
    }
}

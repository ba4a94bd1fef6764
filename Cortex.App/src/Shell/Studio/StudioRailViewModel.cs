using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shared;
using Cortex.App.ViewModels;

namespace Cortex.App.Shell.Studio;

/// <summary>
/// The real Studio rail. It does not own navigation: the single
/// <see cref="ShellViewModel"/> does. It mirrors which page is showing, turns a press into
/// the seam call that page always meant, and it tells the host which page it pressed.
/// </summary>
public sealed class StudioRailViewModel : ObservableObject
{
    private readonly ShellViewModel shell;
    private readonly PersonalizeTreeViewModel? tree;
    private StudioPage? current;
    private bool appsNeedAttention;
    private StudioPage? nextStep;
    private bool isLocked;

    /// <summary>
    /// Rows, Sections, Account and DemoRows are fixed here from the gates given, so a gate change
    /// needs a new rail. Reflect runs last so Current matches the shell from the start.
    /// </summary>
    public StudioRailViewModel(ShellViewModel shell, PersonalizeTreeViewModel? tree, StudioGates gates)
    {
        this.shell = shell;
        this.tree = tree;
        Gates = gates;

        // A page that opens a leaf is listed only where the hub gives that leaf, or one folded under it, a page.
        var pages = StudioPages.Rows(gates).Where(Lists).ToList();
        // Account is kept out of Rows so it is drawn only in the footer. Rows keeps the rail order
        // that StudioPages.Rows builds.
        Rows = pages.Where(page => page != StudioPage.Account).Select(page => new StudioRailRow(this, page)).ToList();
        // The footer group is skipped because it only ever holds Account. A group left with no
        // rows is dropped, e.g. SetApart when Developer does not show.
        Sections = StudioPages.GroupOrder
            .Where(group => group != StudioGroup.Footer)
            .Select(group => new StudioRailSection(this, group,
                Rows.Where(row => StudioPages.Group(row.Page) == group).ToList()))
            .Where(section => section.Rows.Count > 0)
            .ToList();
        Account = pages.Contains(StudioPage.Account) ? new StudioRailRow(this, StudioPage.Account) : null;
        // DemoRows ignore the gates. DemoSettings is never in Rows because Shows returns false for
        // it, so this is its only row.
        DemoRows = [new StudioRailRow(this, StudioPage.Home), new StudioRailRow(this, StudioPage.DemoSettings)];

        // A null row, such as an unbound command parameter, is ignored.
        OpenCommand = new RelayCommand<StudioRailRow>(row => { if (row is not null) Open(row.Page); });
        OpenHomeCommand = new RelayCommand(() => Open(StudioPage.Home));

        shell.PropertyChanged += OnShellChanged;
        if (tree is not null) tree.PropertyChanged += OnTreeChanged;
        Reflect();
    }

    /// <summary>What the build ships. The markup branches on this to swap the seam template out.</summary>
    public StudioGates Gates { get; }

    /// <summary>Every row but the footer's.</summary>
    public IReadOnlyList<StudioRailRow> Rows { get; }

    /// <summary>The groups the rail draws, each with its title.</summary>
    public IReadOnlyList<StudioRailSection> Sections { get; }

    /// <summary>The row that lives in the footer, beneath its own line.</summary>
    public StudioRailRow? Account { get; }

    /// <summary>The rows a locked rail shows: Home and the demo's settings.</summary>
    public IReadOnlyList<StudioRailRow> DemoRows { get; }

    /// <summary>The one place a row's press enters the seam.</summary>
    public RelayCommand<StudioRailRow> OpenCommand { get; }

    public RelayCommand OpenHomeCommand { get; }

    /// <summary>The page the rail shows as selected; <c>null</c> while no Studio page holds the seam.</summary>
    public StudioPage? Current => current;

    /// <summary>Whether rows carry their words, which falls away with a collapsed rail.</summary>
    public bool ShowsLabels => !shell.IsSidebarCollapsed;

    /// <summary>Who is signed in, for the footer's space that says whose account holds the settings.</summary>
    public string AccountName => FooterName(shell.HasAccountName ? shell.AccountName : null, shell.AccountDetail);

    /// <summary>Whether the footer names an account.</summary>
    public bool ShowsAccountName => AccountName.Length > 0;

    /// <summary>The footer's line between the rest of the shell and the person row.</summary>
    public string AccountLine => "Account";

    /// <summary>Who holds the settings: the name as given, else the provider they were signed in with, else nothing so the space stays unsaid.</summary>
    public static string FooterName(string? name, string? signedInWith) =>
        string.IsNullOrWhiteSpace(name) ? signedInWith?.Trim() ?? string.Empty : name!;

    /// <summary>What Activity counts since it was last read: a number, or <c>null</c> for none.</summary>
    public string? ActivityBadge => shell.RecentBadge;

    /// <summary>Whether the shell has something amber to say about Apps, set by whoever runs the overview.</summary>
    public bool AppsNeedAttention
    {
        get => appsNeedAttention;
        set
        {
            // Set returns false when the value is unchanged, so rows only re-raise on a real
            // change. Every mark is raised because HasNextStep depends on HasWarning.
            if (!Set(ref appsNeedAttention, value)) return;
            foreach (var row in Rows) row.RefreshMark();
        }
    }

    /// <summary>
    /// The setup step the shell is leading its next visit with, or <c>null</c> once nothing is left to
    /// do. Apps keeps its count and amber warning: losing access is not a step you did not take.
    /// </summary>
    public StudioPage? NextStep
    {
        get => nextStep;
        set
        {
            // Account is not in Rows, so the loop misses it. Its next-step state reaches the
            // footer through AccountHasNextStep.
            if (!Set(ref nextStep, value)) return;
            foreach (var row in Rows) row.RefreshMark();
            Raise(nameof(AccountHasNextStep));
        }
    }

    /// <summary>A word on Account, because opening it once is exactly what makes the next step go away.</summary>
    public bool AccountHasNextStep => Account?.HasNextStep == true;

    /// <summary>The host moves the main content when a press lands on a page the seam does not own.</summary>
    public event Action<StudioPage>? Opened;

    /// <summary>
    /// Locks the rail down to what a demo needs: Home with the guest's account and settings, so there
    /// is no way to reach sign-out, sign-in or the terms that would end their session.
    /// </summary>
    public bool IsLocked
    {
        get => isLocked;
        set { if (Set(ref isLocked, value)) Raise(nameof(IsUnlocked)); }
    }

    public bool IsUnlocked => !isLocked;

    /// <summary>Always the same words, read or heard, so the gesture they speak of is not a surprise.</summary>
    public string HoldToExitText => "Hold to exit demo";

    public string HoldToLeaveName => "Hold for 3 seconds to leave demo mode";

    /// <summary>Fires once the guest has held exit for as long as the gesture takes.</summary>
    public event Action? LeaveRequested;

    public void RequestLeave()
    {
        // On an unlocked rail this does nothing, so only a demo session can raise LeaveRequested.
        if (isLocked) LeaveRequested?.Invoke();
    }

    /// <summary>Runs a page's action. A locked rail opens only Home and the demo's settings.</summary>
    public void Open(StudioPage page)
    {
        // A locked rail skips the gates, so DemoSettings can open even though Shows hides it. An
        // unlocked rail goes through Shows, which keeps DemoSettings out.
        if (isLocked ? page is not (StudioPage.Home or StudioPage.DemoSettings)
                     : !Lists(page))
            return;

        switch (page)
        {
            case StudioPage.Home:
            case StudioPage.DemoSettings:
                // Home and DemoSettings both use ShellDestination.Home. This flag is what
                // StudioPages.Current reads to tell them apart, so it is set before Destination.
                shell.ShowsDemoSettings = page == StudioPage.DemoSettings;
                shell.Destination = ShellDestination.Home;
                break;
            case StudioPage.Activity:
                shell.Destination = ShellDestination.Recent;
                break;
            case StudioPage.CortexComputer:
                shell.Destination = ShellDestination.CortexComputer;
                break;
            // Pages without a leaf, such as Island, pass through OpenLeaf unchanged and are left
            // to the host through Opened.
            default:
                OpenLeaf(page);
                break;
        }
        // Reflect is called directly so Current is settled before Opened fires. It does not wait
        // on whether the shell or tree raised a change.
        Reflect();
        // This fires for every page that passed the check above, including ones the shell already
        // moved to.
        Opened?.Invoke(page);
    }

    /// <summary>Whether the rail should carry the filled, raised treatment.</summary>
    public bool IsSelected(StudioPage page) => current == page;

    /// <summary>Opens the first direct page whose title matches the query, else the search's top setting.</summary>
    public bool SubmitSearch(string query)
    {
        // The query must not be null.
        var text = query.Trim();
        // A locked rail never searches, so a demo cannot reach other pages this way.
        if (text.Length == 0 || isLocked) return false;

        // Only pages without a leaf are matched by title, using a case-insensitive substring match
        // in the current culture. The first one in rail order wins. For example, "act" opens
        // Activity.
        var page = Rows.FirstOrDefault(row =>
            StudioPages.Leaf(row.Page) is null && row.Title.Contains(text, StringComparison.CurrentCultureIgnoreCase));
        if (page is null) return OpenTopSetting(text);

        shell.ClearSearch();
        Open(page.Page);
        return true;
    }

    /// <summary>A single, unambiguous top setting page beneath the rail's own destinations.</summary>
    private bool OpenTopSetting(string text)
    {
        // With no search available there is no top setting, and the submit reports false.
        var target = shell.Search?.TopSetting(text);
        if (target is null) return false;

        shell.ClearSearch();
        shell.Open(target);
        return true;
    }

    /// <summary>Whether a page is on the rail: the product ships it, and a leaf it opens has a page.</summary>
    private bool Lists(StudioPage page) =>
        StudioPages.Shows(page, Gates) && (StudioPages.Leaf(page) is not { } leaf || Opens(leaf) is not null);

    /// <summary>
    /// The leaf a page's row opens: the You leaf where it has a page (Account opens the profile, which shows the About
    /// panel below it), else its own where the hub gives it a page, else one folded under it that has one. Without a tree
    /// every leaf is its own.
    /// </summary>
    private PersonalizeLeaf? Opens(PersonalizeLeaf leaf) => tree is null ? leaf
        : Enum.GetValues<PersonalizeLeaf>()
            .Where(folded => StudioPages.Folded(folded) == leaf)
            .OrderBy(folded => folded is not PersonalizeLeaf.You && folded != leaf)
            .Cast<PersonalizeLeaf?>()
            .FirstOrDefault(folded => tree.HasPage(folded!.Value));

    private void OpenLeaf(StudioPage page)
    {
        // A page with no leaf, or none the hub gives a page, opens nothing here.
        if (StudioPages.Leaf(page) is not { } pageLeaf || Opens(pageLeaf) is not { } leaf) return;

        // Folded counts a You or Offline leaf as Account or Privacy. This lets a tree left on a
        // sub-leaf of the requested page be brought back by switching Destination instead of
        // reopening it by key.
        if (tree is { IsActive: true } && shell.Destination != ShellDestination.Personalize &&
            tree.Page.Leaf is { } alreadyOpen && StudioPages.Folded(alreadyOpen) == pageLeaf)
        {
            // The tree already holds this page: bring it back to the front as it was left.
            shell.Destination = ShellDestination.Personalize;
            return;
        }
        shell.OpenPersonalize(PersonalizeTree.LeafKey(leaf));
    }

    private void OnShellChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(ShellViewModel.Destination) or nameof(ShellViewModel.ShowsDemoSettings):
                Reflect();
                break;
            case nameof(ShellViewModel.RecentBadge):
                Raise(nameof(ActivityBadge));
                // All marks are raised, not just Count, because HasNextStep also depends on
                // HasCount.
                foreach (var row in Rows) row.RefreshMark();
                break;
            case nameof(ShellViewModel.AccountName) or nameof(ShellViewModel.AccountDetail):
                Raise(nameof(AccountName));
                Raise(nameof(ShowsAccountName));
                break;
            // DemoRows and Account are outside Rows and Sections, so each needs its own refresh.
            case nameof(ShellViewModel.IsSidebarCollapsed):
                Raise(nameof(ShowsLabels));
                foreach (var section in Sections) section.RefreshLabels();
                foreach (var row in Rows) row.RefreshLabels();
                foreach (var row in DemoRows) row.RefreshLabels();
                Account?.RefreshLabels();
                break;
        }
    }

    private void OnTreeChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(PersonalizeTreeViewModel.Page)
            or nameof(PersonalizeTreeViewModel.Selection)
            or nameof(PersonalizeTreeViewModel.IsActive))
            Reflect();
    }

    /// <summary>The names, in order, that lead to the detail showing now.</summary>
    public IReadOnlyList<string> DetailCrumbs() => StudioDetailTrail.Crumbs(shell, ShownLeaf);

    /// <summary>The personalize leaf the seam is showing now, if one is.</summary>
    private PersonalizeLeaf? ShownLeaf =>
        tree is { IsActive: true } ? tree.Page.Leaf : null;

    private void Reflect()
    {
        // A detail page maps through DetailRoot, so the row it came from stays selected.
        var page = StudioPages.Current(
            shell.Destination == ShellDestination.Detail ? shell.DetailRoot : shell.Destination,
            ShownLeaf, shell.ShowsDemoSettings);
        // Repeated shell or tree notifications raise nothing when the page is unchanged.
        if (page == current) return;

        current = page;
        Raise(nameof(Current));
        foreach (var row in Rows) row.RefreshSelection();
        foreach (var row in DemoRows) row.RefreshSelection();
        Account?.RefreshSelection();
    }
}

/// <summary>One group of the rail: a title, drawn only while the rail is carrying labels.</summary>
public sealed class StudioRailSection : ObservableObject
{
    private readonly StudioRailViewModel rail;

    public StudioRailSection(StudioRailViewModel rail, StudioGroup group, IReadOnlyList<StudioRailRow> rows)
    {
        this.rail = rail;
        Group = group;
        Title = StudioPages.GroupTitle(group);
        Rows = rows;
    }

    public StudioGroup Group { get; }

    /// <summary>The words, or <c>null</c> for a group that has none.</summary>
    public string? Title { get; }

    /// <summary><see langword="true"/> when there is a title.</summary>
    public bool HasTitle => Title is not null;

    public bool IsSetApart => Group == StudioGroup.SetApart;
    /// <summary>
    /// This depends on the rail's labels, so it changes only when RefreshLabels raises it.
    /// </summary>
    public bool ShowsTitle => HasTitle && rail.ShowsLabels;

    public IReadOnlyList<StudioRailRow> Rows { get; }

    public void RefreshLabels() => Raise(nameof(ShowsTitle));
}

/// <summary>One row of the rail.</summary>
public sealed class StudioRailRow : ObservableObject
{
    private readonly StudioRailViewModel rail;

    public StudioRailRow(StudioRailViewModel rail, StudioPage page)
    {
        this.rail = rail;
        Page = page;
        Title = StudioPages.Title(page);
        Glyph = StudioPages.Glyph(page);
    }

    public StudioPage Page { get; }
    public string Title { get; }
    public string Glyph { get; }

    /// <summary>The automation id the markup binds, so a visible row is also the thing a screen reader finds.</summary>
    public string AutomationId => "studio.nav." + Page.ToString().ToLowerInvariant();

    /// <summary>
    /// This value is not cached. The view learns of changes only through RefreshSelection.
    /// </summary>
    public bool IsSelected => rail.IsSelected(Page);
    public bool ShowsLabel => rail.ShowsLabels;

    /// <summary>What the shell counts on this row: a number, or <c>null</c> for none. Activity is the only page that counts.</summary>
    public string? Count => Page == StudioPage.Activity ? rail.ActivityBadge : null;

    /// <summary><see langword="true"/> when there is something to count: the trigger spells <c>True</c>, never the number as a bool.</summary>
    public bool HasCount => Count is not null;

    /// <summary>Apps keeps the amber warning above a guide: losing access outranks a setup step.</summary>
    public bool HasWarning => Page == StudioPage.Apps && rail.AppsNeedAttention;

    /// <summary>A word on a row whose only mark is that one next step.</summary>
    public bool HasNextStep => rail.NextStep == Page && !HasWarning && !HasCount;

    public void RefreshSelection() => Raise(nameof(IsSelected));
    public void RefreshLabels() => Raise(nameof(ShowsLabel));

    /// <summary>
    /// All four are raised together because HasNextStep derives from HasWarning and HasCount, and
    /// HasCount from Count.
    /// </summary>
    public void RefreshMark()
    {
        Raise(nameof(Count));
        Raise(nameof(HasCount));
        Raise(nameof(HasWarning));
        Raise(nameof(HasNextStep));
    }
}

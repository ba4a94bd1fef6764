using System.ComponentModel;
using System.Windows.Input;
using Cortex.App.Modes.Tour;
using Cortex.App.Pages.Personalize;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.ViewModels;

namespace Cortex.App.Modes;

/// <summary>
/// The Modes window: one row per thing the assistant can become, with what it does
/// and how to start it.
///
/// Every word a tile shows is in <see cref="ModesText"/>, and every tile's state
/// comes from <see cref="CortexModes"/>.
/// </summary>
public sealed class ModesViewModel : PersonalizeViewModel
{
    private readonly ShellViewModel shell;
    private readonly Action<string> openSetting;
    private readonly Func<TourShelf>? offered;
    private readonly Action<TourOffer>? startTour;
    private readonly Action? checkTours;
    private readonly WindowForward? windowForward;
    private IDesktopControlSettings? settings;
    private IReadOnlyList<ModeRowViewModel> rows = [];
    private ModesCall shownCall = ModesCall.Idle;

    public ModesViewModel(
        ShellViewModel shell,
        Action<string> openSetting,
        Action<Action>? marshal = null,
        Func<TourShelf>? tours = null,
        Action<TourOffer>? startTour = null,
        Action? checkTours = null,
        WindowForward? windowForward = null)
        : base(marshal)
    {
        this.shell = shell;
        this.openSetting = openSetting;
        offered = tours;
        this.startTour = startTour;
        this.checkTours = checkTours;
        this.windowForward = windowForward;
        // A ModeTips is built on each press over shell.ModesStore, so the reset acts on the shared
        // store.
        ResetTipsCommand = new RelayCommand(() => new ModeTips(shell.ModesStore).Reset());
        // The speech-server gap opens the same "offline" page as the OfflineModel setup link.
        var speechSetup = new RelayCommand(() => openSetting("offline"));
        TourGaps =
        [
            new TourGapRowViewModel(TourPart.SpeechServer, speechSetup),
        ];
        // Refreshing here fills Rows and the tour state before the page first binds.
        Refresh();
    }

    /// <summary>
    /// Raised with a tour's id when one of the tour cards comes forward.
    /// </summary>
    public event Action<string>? TourApproached;

    // ----- what the page shows -----

    public string Title => ModesText.Title;
    public string Caption => ModesText.Caption;

    public string ResetTipsText => ModesText.ResetTips;
    public ICommand ResetTipsCommand { get; }

    // ----- the tiles -----

    public IReadOnlyList<ModeRowViewModel> Rows
    {
        get => rows;
        private set => Set(ref rows, value);
    }

    /// <summary>
    /// The named things to connect before a tour can go on.
    /// </summary>
    public IReadOnlyList<TourGapRowViewModel> TourGaps { get; }

    /// <summary>
    /// Rebuilds the tiles from what the shell says now.
    ///
    /// Updated in place where a tile already exists, rather than replaced: a button's
    /// keyboard focus and its place in the page survive the news that something has
    /// turned on.
    /// </summary>
    public override void Refresh()
    {
        // This records the call shown, so OnCallChanged can skip IsActive changes that leave
        // ModesCall unchanged.
        shownCall = shell.ModesCall;
        // ToDictionary throws on a repeated Mode, so shell.ModeRows must list each mode at most
        // once.
        var shown = rows.ToDictionary(row => row.Mode);
        var updated = shell.ModeRows.Select(row =>
        {
            if (!shown.TryGetValue(row.Mode, out var vm))
            {
                // "modes_page" counts as a main-window source in ModeRouting. A call started here
                // goes to the main window unless it is already in the panel.
                return new ModeRowViewModel(
                    row,
                    mode => shell.ChooseMode(mode, "modes_page"),
                    OpenSetup,
                    StartTour,
                    approached: id => TourApproached?.Invoke(id));
            }
            vm.Show(row);
            return vm;
        }).ToList();
        // Rows is replaced only when the tiles or their order differ. Otherwise existing tiles
        // updated through Show stay in the same list and keep focus.
        if (!updated.SequenceEqual(rows))
        {
            Rows = updated;
        }
        RefreshTours();
    }

    /// <summary>
    /// How much of each mode's tour is true right now.
    /// </summary>
    public void RefreshTours()
    {
        // Without a startTour action, the shelf is empty even when tours are offered, so no tour
        // card can start.
        var shelf = startTour is not null && offered is not null ? offered() : TourShelf.Empty;
        foreach (var row in rows)
        {
            row.ShowTour(shelf);
        }
        foreach (var gap in TourGaps)
        {
            gap.Show(shelf.GapFor(gap.Part));
        }
    }

    private void StartTour(TourOffer offer) => startTour?.Invoke(offer);

    protected override void Subscribe()
    {
        shell.Call.PropertyChanged += OnCallChanged;
        shell.PropertyChanged += OnShellChanged;
        // The instance is kept so Unsubscribe detaches from the same settings object, even if the
        // shell later returns another.
        settings = shell.DesktopControlSettings;
        settings.Changed += OnStoreChanged;
        // Tours are checked now, and again each time the window comes forward.
        if (checkTours is null)
        {
            // Without checkTours there is nothing to subscribe to CameForward.
            return;
        }
        if (windowForward is not null)
        {
            windowForward.CameForward += checkTours;
        }
        // This runs once on subscribe, even when no WindowForward was given.
        checkTours();
    }

    protected override void Unsubscribe()
    {
        shell.Call.PropertyChanged -= OnCallChanged;
        shell.PropertyChanged -= OnShellChanged;
        if (settings is not null)
        {
            settings.Changed -= OnStoreChanged;
        }
        settings = null;
        // This mirrors the condition under which Subscribe attached the handler.
        if (checkTours is not null && windowForward is not null)
        {
            windowForward.CameForward -= checkTours;
        }
    }

    // Only when what the page is showing would change.
    private void OnCallChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "IsActive" && shell.ModesCall != shownCall)
        {
            OnStoreChanged();
        }
    }

    private void OnShellChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ShellViewModel.IsNotesPresented))
        {
            OnStoreChanged();
        }
    }

    private void OpenSetup(ModeSetup setup)
    {
        // ModeSetup.None, or any unlisted value, opens nothing.
        switch (setup)
        {
            case ModeSetup.DesktopControl:
                openSetting("desktop-control");
                break;
            case ModeSetup.CodingAgent:
                openSetting("ai-tools");
                break;
            case ModeSetup.OfflineModel:
                openSetting("offline");
                break;
        }
    }
}

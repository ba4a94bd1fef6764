using Cortex.App.Shared;
using Cortex.Core.Features.TicketForm;

namespace Cortex.App.Call.TicketForm;

/// <summary>
/// Mirrors one form's row from the store. Edits never change the row here; they go to the store and
/// come back as a change, so what is shown is always what the store holds.
/// </summary>
public sealed class TicketFormCardViewModel : ObservableObject, IDisposable
{
    private readonly TicketFormStore _store;
    private readonly TicketFormCard _card;
    private readonly Action<Uri> _openLink;
    private readonly SynchronizationContext _ui;
    private TicketFormRef _row;
    private bool _live;

    public TicketFormCardViewModel(TicketFormStore store, TicketFormCard card,
        Action<Uri> openLink, SynchronizationContext? ui = null)
    {
        _store = store;
        _card = card;
        _openLink = openLink;
        // The explicit context wins, then the constructing thread's context. If neither exists,
        // posts run inline on whichever thread fired the change.
        _ui = ui ?? SynchronizationContext.Current ?? new InlineContext();
        // The resolved candidates come first and "Other…" is always last, so three candidates give
        // four options. With no picker the list is empty, which is all HasPicker checks.
        Candidates = card.HasPicker
            ? [.. card.Candidates.Select(c => new TicketDestinationOption(c.Id, c.Name, c.Key)), TicketDestinationOption.Other]
            : [];
        // The commands read FormId and their guards at call time. Apply raises CanExecuteChanged
        // so bound buttons pick up each new row.
        SubmitCommand = new RelayCommand(() => _store.Submit(FormId), () => CanSubmit);
        CancelCommand = new RelayCommand(() => _store.Cancel(FormId), () => IsEditable);
        OpenLinkCommand = new RelayCommand(OpenLink, () => HasLink);
        (_row, _live) = Snapshot();
        // The store holds this view model through the handler until Dispose unsubscribes.
        _store.Changed += OnStoreChanged;
    }

    /// <summary>The one identifier the card has. Every store operation and
    /// every desktop command carries it back.</summary>
    public string FormId => _card.Id;

    /// <summary>The tracker's own word for a ticket — "issue" or
    /// "work item" — from the card, not from this assembly.</summary>
    public string TrackerLabel => _card.TrackerLabel;

    /// <summary>The validator's tag for the tracker — "generic", "jira",
    /// "github". The wire carries it next to the label; that's all.</summary>
    public string Tracker => _card.Tracker;

    public IReadOnlyList<TicketDestinationOption> Candidates { get; }

    /// <summary>Whether the destination is a picker or a typed name. True
    /// when the desktop resolved the description against the user's own
    /// accessible destinations before offering the card.</summary>
    public bool HasPicker => Candidates.Count > 0;

    public RelayCommand SubmitCommand { get; }
    public RelayCommand CancelCommand { get; }
    public RelayCommand OpenLinkCommand { get; }

    // --- Phase ---------------------------------------------------------

    public TicketFormPhase Phase => _row.Phase;

    /// <summary>
    /// A row with no draft behind it is never editable, whatever its phase says.
    /// </summary>
    public bool IsEditable => _live && TicketFormPhases.IsEditable(_row.Phase);

    /// <summary>
    /// The fields stay on screen while filing and after a failure, so a retry keeps the same text.
    /// </summary>
    public bool IsFormShown => _row.Phase is
        TicketFormPhase.Review or TicketFormPhase.Submitting or TicketFormPhase.Failed;

    public bool IsSubmitting => _row.Phase == TicketFormPhase.Submitting;

    public bool IsCreated => _row.Phase == TicketFormPhase.Created;

    public bool IsFailed => _row.Phase == TicketFormPhase.Failed;

    /// <summary>
    /// Ambiguous and Interrupted count as not filed, but only Cancelled is struck through.
    /// Interrupted also gets its own substatus, while Ambiguous shares "Not filed".
    /// </summary>
    public bool IsNotFiled => _row.Phase is
        TicketFormPhase.Cancelled or TicketFormPhase.Ambiguous or TicketFormPhase.Interrupted;

    public bool IsStruck => _row.Phase == TicketFormPhase.Cancelled;

    public bool CanSubmit => _live && _row.CanSubmit;

    // --- Wording -------------------------------------------------------

    public string Heading => TicketFormText.Heading(TrackerLabel);

    /// <summary>The one line under the heading. Every state gets one — a
    /// card that says nothing about itself is the failure this fixes.</summary>
    public string Substatus => _row.Phase switch
    {
        TicketFormPhase.Review => TicketFormText.ReviewHint,
        TicketFormPhase.Submitting => TicketFormText.Filing,
        TicketFormPhase.Created => TicketFormText.CreatedIn(TrackerLabel),
        TicketFormPhase.Failed => TicketFormText.Failed,
        TicketFormPhase.Interrupted => TicketFormText.Interrupted(TrackerLabel),
        _ => TicketFormText.NotFiled
    };

    /// <summary>Segoe MDL2 — the glyph the badge draws.</summary>
    public string BadgeGlyph => _row.Phase switch
    {
        TicketFormPhase.Created => "\uE73E",
        TicketFormPhase.Failed => "\uE7BA",
        TicketFormPhase.Interrupted => "\uE9CE",
        _ => "\uE7C3"
    };

    /// <summary>How the latest status line reads: warning on failed, muted
    /// once the form is inert, accent otherwise. Carried, not styled, so the
    /// brush stays in the desktop.</summary>
    public TicketFormTone Tone => _row.Phase switch
    {
        TicketFormPhase.Failed => TicketFormTone.Danger,
        TicketFormPhase.Cancelled or TicketFormPhase.Ambiguous or TicketFormPhase.Interrupted => TicketFormTone.Muted,
        _ => TicketFormTone.Accent
    };

    // --- Editable fields -----------------------------------------------
    //
    // Each field reads the row and writes through the store. The store
    // ignores writes to a record whose form is not editable, so a late
    // keystroke cannot reopen a closed form.

    public string Title
    {
        get => _row.Title;
        set
        {
            // Comparing first keeps a binding that echoes the current value from issuing a store
            // write. The getter changes only after the store fires and Apply runs.
            if (value != _row.Title)
                _store.Update(FormId, title: value);
        }
    }

    public string Description
    {
        get => _row.Description;
        set
        {
            if (value != _row.Description)
                _store.Update(FormId, description: value);
        }
    }

    public string Destination
    {
        get => _row.Destination;
        set
        {
            if (value != _row.Destination)
                _store.Update(FormId, destination: value);
        }
    }

    /// <summary>Whether a typed or picked destination is set. Drives the
    /// clear button so it only appears when there is something to clear.</summary>
    public bool HasDestination => _row.Destination.Length > 0;

    /// <summary>"Team" when the card addresses a team, "Project" for every
    /// other tracker. The same typed name fills either.</summary>
    public string DestinationLabel =>
        _card.AddressesATeam ? TicketFormText.TeamLabel : TicketFormText.ProjectLabel;

    /// <summary>"Team — leave blank for your usual" when the card addresses
    /// a team, "Project — leave blank for your usual" otherwise. The same
    /// placeholder serves the typed box and both sides of the dropdown.</summary>
    public string DestinationPlaceholder => _card.AddressesATeam
        ? TicketFormText.TeamPlaceholder : TicketFormText.ProjectPlaceholder;

    /// <summary>True when the typed box is the field: the card has no
    /// resolved candidates, or "Other…" is chosen. When the list is
    /// selected the box is a read-only display of the pick and must
    /// disable, so a mouse can't type into a field the desktop would
    /// only open later.</summary>
    public bool IsTypingDestination => !HasPicker || _row.DestinationId is null;

    public TicketDestinationOption? SelectedOption
    {
        // Only candidates with a non-null Id can match, so a null DestinationId, or one no
        // candidate carries, selects "Other…". With no picker this is null.
        get => HasPicker ? Candidates.FirstOrDefault(o => o.Id is not null && o.Id == _row.DestinationId)
                            ?? TicketDestinationOption.Other : null;
        set
        {
            // A null selection, no picker, or a re-pick of the current destination sends nothing
            // to the store.
            if (value is null || !HasPicker || value.Id == _row.DestinationId)
                return;

            _store.Pick(FormId, value.Id);
        }
    }

    /// <summary>
    /// The row carries one Message field. It reads as a failure in Failed and as a result in
    /// Created, and an empty message counts as none.
    /// </summary>
    public string? FailureMessage => _row.Phase == TicketFormPhase.Failed
        && _row.Message is { Length: > 0 } message ? message : null;

    public bool HasFailureMessage => FailureMessage is not null;

    public string? ResultMessage => _row.Phase == TicketFormPhase.Created
        && _row.Message is { Length: > 0 } message ? message : null;

    public bool HasResultMessage => ResultMessage is not null;

    // --- Link ----------------------------------------------------------

    public bool HasLink => _row.Phase == TicketFormPhase.Created && _row.LinkUri is not null;

    public string LinkLabel => TicketFormText.OpenIn(TrackerLabel);

    public string SubmitLabel => IsFailed ? TicketFormText.TryAgain : TicketFormText.Create;

    public string CancelLabel => TicketFormText.Cancel;

    // --- Input and navigation ------------------------------------------

    /// <summary>Marks the draft as being edited so a capture-list rebind the
    /// form triggered cannot yank focus out of whichever field the user is
    /// typing in.</summary>
    public void SetEditing(bool focused)
    {
        if (focused) _store.SetEditing(FormId);
        else _store.ClearEditing(FormId);
    }

    /// <summary>Submit or cancel through the keyboard, the same way a button
    /// does. A key that has no target on this card is ignored, so a stray
    /// keystroke cannot reach some other surface.</summary>
    public bool Handle(TicketFormKeyAction action)
    {
        switch (action)
        {
            case TicketFormKeyAction.Submit:
                if (!CanSubmit) return false;
                _store.Submit(FormId);
                return true;
            case TicketFormKeyAction.Cancel:
                if (!IsEditable) return false;
                _store.Cancel(FormId);
                return true;
            case TicketFormKeyAction.FocusDescription:
                // Nothing changes in the store here. The return only says whether the key is
                // claimed, which is true while the form is editable.
                return IsEditable;
            default:
                return false;
        }
    }

    public void Dispose() => _store.Changed -= OnStoreChanged;

    private void OpenLink()
    {
        if (_row.LinkUri is { } link) _openLink(link);
    }

    private (TicketFormRef Row, bool Live) Snapshot()
    {
        // Live means the store still holds a draft for this id. Without one, the row is shown
        // through AsExpired and every edit and command is off.
        var live = _store.Draft(FormId) is not null;
        var row = _store.Ref(_card);
        return (live ? row : row.AsExpired(), live);
    }

    /// <summary>The store fires on the thread that made the change — for a
    /// created form that is a thread the desktop did not start — so the
    /// change is carried to the UI thread before anything is raised.</summary>
    private void OnStoreChanged()
    {
        // The snapshot is taken on the firing thread, so the posted callback applies the state of
        // this change, not whatever the store holds when the UI runs it.
        var (row, live) = Snapshot();
        _ui.Post(_ => Apply(row, live), null);
    }

    private void Apply(TicketFormRef row, bool live)
    {
        // Changed carries no form id, so any store change lands here. An unchanged row and
        // liveness raise nothing.
        if (row == _row && live == _live)
            return;

        _row = row;
        _live = live;
        // RaiseAll covers the properties. Command state is not a property, so each command raises
        // separately.
        RaiseAll();
        SubmitCommand.RaiseCanExecuteChanged();
        CancelCommand.RaiseCanExecuteChanged();
        OpenLinkCommand.RaiseCanExecuteChanged();
    }

    /// <summary>A desktop with no synchronization context still gets
    /// working property changes; there is simply no thread to hop to.</summary>
    private sealed class InlineContext : SynchronizationContext
    {
        /// <summary>
        /// Both run the callback synchronously on the caller's thread.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => d(state);
        public override void Send(SendOrPostCallback d, object? state) => d(state);
    }
}

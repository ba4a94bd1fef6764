namespace Cortex.Core.Features.TicketForm;

/// <summary>
/// The call's ticket forms, by id. Edits, picks, submissions and cancellations come here and
/// are told through <see cref="Changed"/>; a form that is no longer editable ignores edits, so a
/// late keystroke cannot reopen it. Safe to call from any thread; Changed fires on the caller's.
/// </summary>
public sealed class TicketFormStore(ITicketFormTransport transport, Action<string> log = null)
{
    private readonly object gate = new();
    private readonly Dictionary<string, TicketFormDraft> drafts = new(StringComparer.Ordinal);
    private readonly Action<string> log = log ?? (_ => { });
    private string editing;

    /// <summary>Any form changed.</summary>
    public event Action Changed;

    /// <summary>Takes a form the assistant offered; one already registered is kept as it is.</summary>
    public void Register(TicketFormCard card)
    {
        lock (gate)
        {
            if (!drafts.TryAdd(card.Id, new TicketFormDraft(card)))
                return;
        }
        log($"[ticket] form registered id={card.Id}");
        Changed?.Invoke();
    }

    /// <summary>The form's draft; null when no such form is registered.</summary>
    public TicketFormDraft Draft(string formId)
    {
        lock (gate)
            return drafts.GetValueOrDefault(formId);
    }

    /// <summary>The card's row: its draft's when it has one, otherwise the row it was offered with.</summary>
    public TicketFormRef Ref(TicketFormCard card) => Draft(card.Id)?.Row ?? TicketFormRef.From(card);

    /// <summary>Sets the fields given (null leaves one as it is) while the form is editable.</summary>
    public void Update(string formId, string title = null, string description = null, string destination = null) =>
        Edit(formId, row => row with
        {
            Title = title ?? row.Title,
            Description = description ?? row.Description,
            Destination = destination ?? row.Destination,
        });

    /// <summary>
    /// Picks a resolved destination by id, taking its name; null (or an id the card does not
    /// offer) is "Other…", which clears the destination for typing.
    /// </summary>
    public void Pick(string formId, string destinationId)
    {
        var card = Draft(formId)?.Card;
        var picked = destinationId is null ? null : card?.Candidates.FirstOrDefault(d => d.Id == destinationId);
        Edit(formId, row => row with { DestinationId = picked?.Id, Destination = picked?.Name ?? "" });
    }

    /// <summary>Files the form when it can be submitted: it moves to Submitting and goes to the desktop.</summary>
    public void Submit(string formId)
    {
        TicketFormRef row;
        lock (gate)
        {
            if (!drafts.TryGetValue(formId, out var draft) || !draft.Row.CanSubmit)
                return;
            row = draft.Row = draft.Row with { Phase = TicketFormPhase.Submitting, Message = null };
        }
        log($"[ticket] form submitted id={formId}");
        Changed?.Invoke();
        transport.Submit(formId, row.Title, row.Description, row.Destination, row.DestinationId);
    }

    /// <summary>Cancels the form while it is editable, and tells the desktop.</summary>
    public void Cancel(string formId)
    {
        if (!Edit(formId, row => row with { Phase = TicketFormPhase.Cancelled }))
            return;
        log($"[ticket] form cancelled id={formId}");
        transport.Cancel(formId);
    }

    /// <summary>The person is typing in this form.</summary>
    public void SetEditing(string formId)
    {
        lock (gate)
            editing = formId;
    }

    /// <summary>The person left this form's fields; another form being edited is left as it is.</summary>
    public void ClearEditing(string formId)
    {
        lock (gate)
        {
            if (editing == formId)
                editing = null;
        }
    }

    /// <summary>Whether the person is typing in this form.</summary>
    public bool IsEditing(string formId)
    {
        lock (gate)
            return editing == formId;
    }

    /// <summary>Applies a change to an editable form; false, and nothing told, when there is no such form, it is not editable, or nothing changed.</summary>
    private bool Edit(string formId, Func<TicketFormRef, TicketFormRef> change)
    {
        lock (gate)
        {
            if (!drafts.TryGetValue(formId, out var draft) || !TicketFormPhases.IsEditable(draft.Row.Phase))
                return false;
            var next = change(draft.Row);
            if (next == draft.Row)
                return false;
            draft.Row = next;
        }
        Changed?.Invoke();
        return true;
    }
}

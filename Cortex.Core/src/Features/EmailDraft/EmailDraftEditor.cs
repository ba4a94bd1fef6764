using System.Net.Mail;
using System.Text.Json;
using Cortex.Wire.Voice;
using WireEmailDraft = Cortex.Wire.Voice.EmailDraft;

namespace Cortex.Core.Features.EmailDraft;

/// <summary>
/// The email draft a call has up, as the person works on it: the lines shown, a recipient being
/// typed, and sending it back to the server once every recipient is a whole address.
/// </summary>
public sealed class EmailDraftEditor(Action<string> send)
{
    private readonly List<EmailRecipientLine> _lines = [];

    /// <summary>Raised after the draft or the person's work on it changes.</summary>
    public event Action? Changed;

    /// <summary>The draft as it stands, with the recipients the person added; null when none is up.</summary>
    public WireEmailDraft? Draft { get; private set; }

    /// <summary>The recipient lines shown: To always, Cc when the draft has one or the person added it.</summary>
    public IReadOnlyList<EmailRecipientLine> Lines => _lines;

    /// <summary>The line the person is typing a recipient into, if any.</summary>
    public EmailRecipientLine? Typing { get; private set; }

    /// <summary>The recipient typed so far, not yet added.</summary>
    public string Typed { get; private set; } = string.Empty;

    /// <summary>Why the draft could not be sent; null when nothing stands in the way.</summary>
    public string? Problem { get; private set; }

    /// <summary>Whether the draft went back to the server to be sent.</summary>
    public bool Sent { get; private set; }

    /// <summary>Takes a draft the server sent; the same draft at an older revision is ignored.</summary>
    public void Receive(WireEmailDraft draft)
    {
        if (Draft is { } held && held.Id == draft.Id && draft.Revision < held.Revision) return;
        Draft = draft;
        _lines.Clear();
        _lines.Add(EmailRecipientLine.To);
        if (draft.Cc.Count > 0) _lines.Add(EmailRecipientLine.Cc);
        Typing = null;
        Typed = string.Empty;
        Problem = null;
        Sent = false;
        Changed?.Invoke();
    }

    /// <summary>Shows a recipient line and puts the typing there.</summary>
    public void AddOn(EmailRecipientLine line)
    {
        if (Draft is null) return;
        if (!_lines.Contains(line)) _lines.Add(line);
        Typing = line;
        Typed = string.Empty;
        Changed?.Invoke();
    }

    /// <summary>The person typed a recipient into the line being typed in (To when none was picked).</summary>
    public void TypeRecipient(string text)
    {
        if (Draft is null) return;
        Typing ??= EmailRecipientLine.To;
        Typed = text;
        Problem = null;
        Changed?.Invoke();
    }

    /// <summary>
    /// Sends the draft, with the body the person left (null keeps the draft's). A recipient still
    /// typed is added when it is a whole address; otherwise nothing is sent and
    /// <see cref="Problem"/> says why. True when the draft went.
    /// </summary>
    public bool Send(string? body)
    {
        if (Draft is not { } draft || Sent) return false;
        if (Typed.Trim().Length > 0)
        {
            if (!IsWhole(Typed.Trim()))
            {
                Problem = $"“{Typed.Trim()}” isn't a whole address yet.";
                Changed?.Invoke();
                return false;
            }
            var added = new EmailDraftAddress { Address = Typed.Trim() };
            draft = Typing == EmailRecipientLine.Cc
                ? draft with { Cc = [.. draft.Cc, added] }
                : draft with { To = [.. draft.To, added] };
            Typed = string.Empty;
        }
        if (draft.To.Count == 0)
        {
            Draft = draft;
            Problem = "Add someone to send it to.";
            Changed?.Invoke();
            return false;
        }
        Draft = draft with { Body = body ?? draft.Body };
        send(JsonSerializer.Serialize(new
        {
            type = "email_draft_send",
            id = Draft.Id,
            revision = Draft.Revision,
            to = Draft.To.Select(a => a.Address),
            cc = Draft.Cc.Select(a => a.Address),
            subject = Draft.Subject,
            body = Draft.Body,
        }));
        Problem = null;
        Sent = true;
        Changed?.Invoke();
        return true;
    }

    /// <summary>Lets the draft go.</summary>
    public void Clear()
    {
        Draft = null;
        _lines.Clear();
        Typing = null;
        Typed = string.Empty;
        Problem = null;
        Sent = false;
        Changed?.Invoke();
    }

    /// <summary>An address with a name, an @ and a domain with a dot in it.</summary>
    private static bool IsWhole(string address) =>
        MailAddress.TryCreate(address, out var parsed) && parsed.Address == address && parsed.Host.Contains('.');
}

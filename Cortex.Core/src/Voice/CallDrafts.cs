using Cortex.Core.Features.CalendarDraft;
using Cortex.Core.Features.EmailDraft;
using Cortex.Wire.Voice;

namespace Cortex.Core.Voice;

/// <summary>
/// The drafts a call has put up for the person to check (a calendar change, an email), each kept
/// with the person's work on it, and the way back to the server for their answer.
/// </summary>
public sealed class CallDrafts
{
    private readonly TimeProvider _clock;
    private readonly Action<string>? _log;

    public CallDrafts(Action<string> send, TimeProvider? clock = null, Action<string>? log = null)
    {
        _clock = clock ?? TimeProvider.System;
        _log = log;
        Calendar = new CalendarDraftEditor();
        Email = new EmailDraftEditor(send);
        Calendar.Changed += () => Changed?.Invoke();
        Email.Changed += () => Changed?.Invoke();
    }

    /// <summary>Raised after a draft comes, changes, goes or all are cleared.</summary>
    public event Action? Changed;

    /// <summary>The calendar draft up, if any.</summary>
    public CalendarDraftEditor Calendar { get; }

    /// <summary>The email draft up, if any.</summary>
    public EmailDraftEditor Email { get; }

    /// <summary>The ids of the drafts up now.</summary>
    public IReadOnlyList<string> Held =>
        new[] { Calendar.Draft?.Id, Email.Draft?.Id }.OfType<string>().ToArray();

    /// <summary>
    /// Takes a draft frame from the server: a later revision of the calendar draft up updates it,
    /// anything else replaces it. Other frames are not drafts and change nothing.
    /// </summary>
    public void Receive(ServerFrame frame)
    {
        switch (frame)
        {
            case CalendarDraftFrame { Draft: var calendar }:
                if (Calendar.Draft?.Id == calendar.Id) Calendar.Update(calendar);
                else Calendar.Receive(calendar);
                _log?.Invoke($"draft {calendar.Id} r{calendar.Revision} at {_clock.GetUtcNow():O}");
                break;
            case EmailDraftFrame { Draft: var email }:
                Email.Receive(email);
                _log?.Invoke($"draft {email.Id} r{email.Revision} at {_clock.GetUtcNow():O}");
                break;
        }
    }

    /// <summary>Lets every draft go.</summary>
    public void Clear()
    {
        Calendar.Clear();
        Email.Clear();
    }
}

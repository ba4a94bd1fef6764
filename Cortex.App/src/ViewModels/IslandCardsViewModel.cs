using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cortex.App.Island;
using Cortex.App.Shared;
using Cortex.Core.Voice;

namespace Cortex.App.ViewModels;

/// <summary>
/// The live call's speaking trail for the island: the last thing heard, the last line the
/// assistant said, the drafts the call has up, and a done line that shows for a while.
/// </summary>
public sealed class IslandCardsViewModel : ObservableObject
{
    private readonly SynchronizationContext _ui;
    private readonly Action<Uri> _openLink;
    private readonly TimeProvider _clock;
    private readonly Func<TimeSpan, CancellationToken, Task> _delay;
    private CallDrafts? _drafts;
    private ObservableCollection<TranscriptEntry>? _transcript;
    private IslandDoneLine? _done;
    private int _says;

    public IslandCardsViewModel(SynchronizationContext ui, Action<Uri> openLink, TimeProvider clock,
        Func<TimeSpan, CancellationToken, Task>? delay)
    {
        _ui = ui;
        _openLink = openLink;
        _clock = clock;
        _delay = delay ?? ((span, ct) => Task.Delay(span, clock, ct));
    }

    /// <summary>Raised when a card lands in the call's transcript.</summary>
    public event Action? Arrived;

    /// <summary>Raised with each done line as it goes up.</summary>
    public event Action<IslandDoneLine>? LineSaid;

    /// <summary>The words last heard from the person.</summary>
    public string Hearing { get; private set; } = string.Empty;

    /// <summary>The assistant's last line in the transcript.</summary>
    public string? Said { get; private set; }

    /// <summary>The done line showing, if any.</summary>
    public IslandDoneLine? Done => _done;

    /// <summary>How many drafts the call has up.</summary>
    public int Drafts => _drafts?.Held.Count ?? 0;

    /// <summary>Whether a draft waits for the person.</summary>
    public bool DraftWaiting => Drafts > 0;

    /// <summary>When the last done line went up.</summary>
    public DateTimeOffset? DoneAt { get; private set; }

    /// <summary>Opens a card's address in the browser.</summary>
    public void Open(Uri uri) => _openLink(uri);

    /// <summary>Shows a done line for <see cref="IslandDoneLine.Shown"/>; a later one replaces it.</summary>
    public void Say(IslandDoneLine line)
    {
        var mine = ++_says;
        _done = line;
        DoneAt = _clock.GetUtcNow();
        Raise(nameof(Done));
        Raise(nameof(DoneAt));
        LineSaid?.Invoke(line);
        _ = _delay(IslandDoneLine.Shown, CancellationToken.None).ContinueWith(_ => _ui.Post(_ =>
        {
            if (mine != _says) return;
            _done = null;
            Raise(nameof(Done));
        }, null), TaskScheduler.Default);
    }

    /// <summary>Whether <paramref name="line"/> may fold the panel it shows in: not while the person is typing
    /// or a draft waits, as those keep the panel's words.</summary>
    public bool FoldsOn(IslandDoneLine line, bool composing) => line.Folds && !composing && !DraftWaiting;

    /// <summary>The call left the island: its drafts, which only the island shows, go; true when any did.</summary>
    public bool LeftIsland()
    {
        if (_drafts is not { Held.Count: > 0 } drafts) return false;
        drafts.Clear();
        return true;
    }

    /// <summary>Follows the current call's drafts; the same drafts again changes nothing.</summary>
    public void Attach(CallDrafts? drafts)
    {
        if (ReferenceEquals(_drafts, drafts)) return;
        if (_drafts is not null) _drafts.Changed -= DraftsChanged;
        _drafts = drafts;
        if (drafts is not null) drafts.Changed += DraftsChanged;
        Raise(nameof(Drafts));
    }

    /// <summary>Takes the person's words as they move on; only a change is raised.</summary>
    public void Heard(string before, string now)
    {
        if (before == now && Hearing == now) return;
        Hearing = now;
        Raise(nameof(Hearing));
    }

    /// <summary>Follows the transcript, keeping the assistant's last line.</summary>
    public void Observe(ObservableCollection<TranscriptEntry> transcript)
    {
        if (!ReferenceEquals(_transcript, transcript))
        {
            if (_transcript is not null) _transcript.CollectionChanged -= TranscriptChanged;
            _transcript = transcript;
            transcript.CollectionChanged += TranscriptChanged;
        }
        TranscriptChanged(null, null);
    }

    private void TranscriptChanged(object? sender, NotifyCollectionChangedEventArgs? e)
    {
        if (e is { Action: NotifyCollectionChangedAction.Add, NewItems: { } added } && added.OfType<TranscriptEntry>().Any(entry => entry.IsCard))
            Arrived?.Invoke();
        var said = _transcript?.LastOrDefault(entry => !entry.IsUser && !entry.IsCard)?.Text;
        if (said == Said) return;
        Said = said;
        Raise(nameof(Said));
    }

    private void DraftsChanged() => _ui.Post(_ => Raise(nameof(Drafts)), null);
}

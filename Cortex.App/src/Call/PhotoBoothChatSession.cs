using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Features.TicketForm;

namespace Cortex.App.Call;

/// <summary>
/// The photo booth's conversation, as the chat window reads it — the same transcript, the same
/// listening and speaking lines, the same state the real call shows. It is not a call's: there is no
/// box and no end, the booth ends by its own words (<c>PhotoBoothCall</c>), so the window binds this
/// exactly as it binds the real call's <c>CallViewModel</c>.
///
/// The whole conversation is here rather than only what the model answers — what was said as well
/// as what it said back. The model's deltas go by <c>replyBefore</c>, which is what had been spoken
/// when an utterance arrived.
/// </summary>
public sealed class PhotoBoothChatSession : ICallSession, IAsyncDisposable
{
    /// <summary>The most turns the window keeps.</summary>
    public const int Kept = 60;

    public static readonly TimeSpan NoticeFor = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Guards every mutable field below. Changed is raised inside it, so subscribers run while
    /// holding it and see snapshots in the order they were built.
    /// </summary>
    private readonly object gate = new();
    private readonly List<TranscriptEntry> lines = [];

    private CallSnapshot current = CallSnapshot.Idle;
    private PhotoBoothCall? call;
    private CallPhase phase;
    /// <summary>
    /// The earlier blocks already on the current agent card plus a trailing space, prefixed to each
    /// new utterance.
    /// </summary>
    private string replyBefore = "";
    private bool replying;
    private bool awaiting;
    /// <summary>
    /// The last utterance said, kept for the prefix test that tells a continuation from a new
    /// block.
    /// </summary>
    private string utterance = "";
    /// <summary>
    /// Never reset, not even by Clear or Attach, so entry ids stay unique for as long as this
    /// session exists.
    /// </summary>
    private int count;
    private string? notice;
    /// <summary>
    /// A generation for Notice: each notice's timer clears it only if no later notice has come
    /// since.
    /// </summary>
    private int notices;

    /// <summary>
    /// What a second utterance meets while the booth has another open — the same rule the real call
    /// stands on.
    /// </summary>
    public const string MicBusy = "The photo booth is using the mic. Say \"I'm done\" or press End first.";

    public event Action<CallSnapshot>? Changed;

    /// <summary>The window's close box, which for the real call is End.</summary>
    public event Action? EndAsked;

    /// <summary>The sound's own toggle, relayed to the booth's output mute.</summary>
    public event Action<bool>? MuteAsked;

    public CallSnapshot Current
    {
        get
        {
            lock (gate)
            {
                return current;
            }
        }
    }

    /// <summary>Like <c>CallViewModel</c>'s, a member so the window's contract is one shape; the booth has none.</summary>
    public TicketFormStore? TicketForms => null;

    /// <summary>
    /// Takes the booth's conversation. Shaped for the wrapper to call once the booth exists;
    /// the lines on screen are kept only when asked.
    /// </summary>
    public void Attach(PhotoBoothCall booth, bool keepLines = false)
    {
        // Unhooks any previous booth first, so its events cannot land in this transcript.
        Detach();

        lock (gate)
        {
            call = booth;
            // Read from the booth now, because Started may already have fired before attaching.
            phase = booth.IsOn ? CallPhase.Live : CallPhase.Ended;

            if (!keepLines)
            {
                lines.Clear();
            }

            // Forces the next Said to open a fresh agent card rather than extending one from
            // before the attach.
            replying = false;
            awaiting = false;
        }

        // Subscribed outside the lock. A handler that fires at once takes the lock itself.
        booth.Started += OnStarted;
        booth.Heard += OnHeard;
        booth.Said += OnSaid;
        booth.Changed += Publish;
        booth.Ended += OnEnded;
        Publish();
    }

    /// <summary>Empties the conversation and any notice, leaving the booth attached.</summary>
    public void Clear()
    {
        lock (gate)
        {
            lines.Clear();
            replying = false;
            awaiting = false;
            utterance = "";
            replyBefore = "";
            notice = null;
        }

        Publish();
    }

    /// <summary>Lets go of the booth's conversation without anything ending.</summary>
    public void Detach()
    {
        PhotoBoothCall? previous;

        lock (gate)
        {
            previous = call;
            call = null;

            // The phase changes only when a booth was attached. A second Detach returns without
            // publishing.
            if (previous is not null)
            {
                phase = CallPhase.Ended;
            }
        }

        if (previous is null)
        {
            return;
        }

        previous.Started -= OnStarted;
        previous.Heard -= OnHeard;
        previous.Said -= OnSaid;
        previous.Changed -= Publish;
        previous.Ended -= OnEnded;
        Publish();
    }

    private void OnStarted()
    {
        lock (gate)
        {
            phase = CallPhase.Live;
        }

        Publish();
    }

    private void OnEnded(bool dropped)
    {
        lock (gate)
        {
            phase = CallPhase.Ended;
        }

        Publish();
    }

    /// <summary>
    /// A finished utterance. A revision corrects the card the earlier one opened.
    /// </summary>
    private void OnHeard(PhotoBoothHeard heard)
    {
        lock (gate)
        {
            // A revision with no user line left, for example after Clear, is appended as a new
            // line.
            int index = heard.Revises
                ? lines.FindLastIndex(static line => line.IsUser)
                : -1;

            if (index >= 0)
            {
                lines[index] = lines[index] with { Text = heard.Text };
            }
            else
            {
                Add(TranscriptRole.User, heard.Text);
            }

            replying = false;
            // Shows the waiting state until the first Said for this turn arrives.
            awaiting = true;
        }

        Publish();
    }

    /// <summary>
    /// What the booth is saying now. An utterance that extends the last one replaces it on the same
    /// card; one that does not is appended after what the card already reads.
    /// </summary>
    private void OnSaid(string said)
    {
        // An empty utterance would otherwise open an empty agent card.
        if (said.Length == 0)
        {
            return;
        }

        lock (gate)
        {
            // The pattern fails on an empty list and on a trailing user line, so both open a new
            // agent card.
            if (!replying || lines is not [.., { IsUser: false }])
            {
                Add(TranscriptRole.Agent, "");
                replying = true;
                replyBefore = "";
            }
            else if (!said.StartsWith(utterance, StringComparison.Ordinal))
            {
                // Not a continuation of the last utterance: another block on the same card.
                replyBefore = lines[^1].Text + " ";
            }

            utterance = said;
            // For example, "Hello" then "Hello there" read "Hello there". A following "Okay" is no
            // continuation, so the card reads "Hello there Okay".
            lines[^1] = lines[^1] with { Text = replyBefore + said };
            awaiting = false;
        }

        Publish();
    }

    private void Add(TranscriptRole role, string text)
    {
        // ContinuesRun is worked out against the line that was last before this one is added.
        lines.Add(new TranscriptEntry($"booth-{count++}", role, TranscriptKind.Text, text)
        {
            ContinuesRun = TranscriptRuns.Continues(TranscriptRuns.Last(lines), role, TranscriptKind.Text, false),
        });

        if (lines.Count <= Kept)
        {
            return;
        }

        // Drops the oldest lines: at 61 lines one goes. The new first line cannot continue a run
        // whose start is gone, so its flag is cleared.
        lines.RemoveRange(0, lines.Count - Kept);
        lines[0] = lines[0] with { ContinuesRun = false };
    }

    private void Publish()
    {
        lock (gate)
        {
            current = Build();
            Changed?.Invoke(current);
        }
    }

    /// <summary>What the window reads — the same snapshot the real call builds.</summary>
    private CallSnapshot Build()
    {
        // on requires call to be set, which the two null-forgiving reads below rely on.
        bool on = phase == CallPhase.Live && call is not null;
        bool speaking = on && call!.Speaking;
        bool listening = on && call!.Listening;

        return CallSnapshot.Idle with
        {
            Phase = phase,
            IsConnected = on,
            IsListening = listening && !speaking,
            IsAgentSpeaking = speaking,

            // Muted while the booth is on but not listening.
            IsMuted = on && !listening,

            Transcript = new EquatableArray<TranscriptEntry>([.. lines]),
            AwaitingReply = on && awaiting,

            // The booth runs on this machine.
            IsLocal = true,
            Notice = notice,
        };
    }

    /// <summary>
    /// Something the window must show for a while — a second utterance meeting the busy mic, say.
    /// A later notice replaces it; it clears itself after <see cref="NoticeFor"/>.
    /// </summary>
    public void Notice(string text)
    {
        int mine;

        lock (gate)
        {
            notice = text;
            // For example, notice A at 0 s and B at 3 s: A's timer at 5 s sees a newer generation
            // and leaves B, which clears at 8 s.
            mine = ++notices;
        }

        Publish();

        // The continuation runs on the thread pool, so this Changed is raised off the thread that
        // raised the notice.
        _ = Task.Delay(NoticeFor).ContinueWith(
            _ =>
            {
                lock (gate)
                {
                    if (notices != mine)
                    {
                        return;
                    }

                    notice = null;
                }

                Publish();
            },
            TaskScheduler.Default);
    }

    // The booth is already running when the window opens, so there is nothing to start here.
    public Task StartAsync(CancellationToken ct = default) => Task.CompletedTask;

    public Task StopAsync()
    {
        // Ending is left to whoever handles EndAsked. This completes at once and does not stop the
        // booth itself.
        EndAsked?.Invoke();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only relayed as an event, while output mute goes straight to the booth below.
    /// </summary>
    public void SetMuted(bool muted) => MuteAsked?.Invoke(muted);

    /// <summary>
    /// The output half — the same separation the real call keeps between the two.
    /// </summary>
    public void SetOutputMuted(bool muted)
    {
        PhotoBoothCall? booth;

        lock (gate)
        {
            booth = call;
        }

        // Called outside the lock on the booth captured under it, so a booth callback that takes
        // the lock is not run while it is held.
        booth?.SoundOff(muted);
    }

    /// <summary>
    /// A line typed into the booth, the same as one said.
    /// </summary>
    public void SendText(string text)
    {
        string said = text.Trim();

        PhotoBoothCall? booth;

        lock (gate)
        {
            booth = call;
        }

        // Text that is empty or only whitespace is dropped.
        if (said.Length > 0)
        {
            booth?.Type(said);
        }
    }

    /// <summary>
    /// The button, no different from saying stop.
    /// </summary>
    public void Interrupt()
    {
        PhotoBoothCall? booth;

        lock (gate)
        {
            booth = call;
        }

        booth?.Interrupt();
    }

    /// <summary>Nothing to approve: there is no McpToolCall in a photo booth.</summary>
    public void DecideMcpAction(string actionId, bool approve)
    {
    }

    /// <summary>
    /// Lets go of the booth without ending it.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        // Unhooks only. The booth keeps running.
        Detach();
        return ValueTask.CompletedTask;
    }
}

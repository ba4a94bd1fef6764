using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.Offline.Slides;
using Cortex.Core.Desktop.Rung0;
using Cortex.Wire;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Spoken commands without the cloud: it listens one utterance at a time, finds the command the
/// words say, asks first when the command wants a yes, takes the step through the desktop's fast
/// path, and says how it went. Meeting phrases are handed to whoever records meetings.
/// </summary>
public sealed class OfflineCommandSession : IAsyncDisposable
{
    /// <summary>The words that answer a question with yes, and with no.</summary>
    static readonly string[] Yes = ["yes", "yeah", "yep", "sure", "ok", "okay", "do it", "go ahead"];
    static readonly string[] No = ["no", "nope", "cancel", "don't", "stop"];
    static readonly string[] StartMeeting = ["take notes", "start meeting notes", "record this meeting", "start taking notes"];
    static readonly string[] StopMeeting = ["stop taking notes", "stop meeting notes", "stop recording the meeting", "end the meeting"];
    static readonly string[] WhatsInFront = ["what window is this", "what's in front", "what is in front", "which app is this"];
    static readonly string[] NoteStarts = ["take a note", "note that", "make a note"];
    static readonly string[] DeckWords = ["slide", "slides", "deck"];
    static readonly string[] StartDictating = ["start dictating", "take dictation", "start dictation"];
    static readonly string[] StopDictating = ["stop dictating", "stop dictation", "end dictation"];

    readonly OfflineCommands commands;
    readonly IOfflineHearing hearing;
    readonly IOfflineSpeaker speaker;
    readonly Func<FastIntent, Func<bool>, CancellationToken, Task<FastPathResult>> step;
    readonly DesktopPlatform platform;
    readonly Action<string>? log;
    readonly Func<CancellationToken, Task<string?>>? frontWindowTitle;
    readonly Func<CancellationToken, Task<FrontApp?>>? readFrontApp;
    readonly ILocalModelEngine? localCoder;
    readonly Func<bool> localMeetingsOn;
    readonly Func<bool> localMeetingRecording;
    readonly IOfflineActions? cortexActions;
    readonly IOfflineCoder? continuations;
    readonly IOfflineDeck? localDecks;
    readonly OfflineWakePhrase? commandAfterWake;
    readonly IDictationField? dictation;
    bool awake;
    readonly CancellationTokenSource stop = new();
    readonly object gate = new();
    TaskCompletionSource<bool>? question;
    IDisposable? coderHold;
    Task<string?>? pending;
    int started;

    public OfflineCommandSession(
        OfflineCommands commands,
        IOfflineHearing hearing,
        IOfflineSpeaker speaker,
        Func<FastIntent, Func<bool>, CancellationToken, Task<FastPathResult>> step,
        DesktopPlatform platform,
        Action<string>? log = null,
        Func<string, bool>? knows = null,
        Func<CancellationToken, Task<string?>>? frontWindowTitle = null,
        Func<CancellationToken, Task<FrontApp?>>? readFrontApp = null,
        ILocalModelEngine? localCoder = null,
        Func<bool>? localMeetingsOn = null,
        Func<bool>? localMeetingRecording = null,
        IOfflineActions? cortexActions = null,
        IOfflineCoder? continuations = null,
        IOfflineDeck? localDecks = null,
        OfflineWakePhrase? commandAfterWake = null,
        IDictationField? dictation = null)
    {
        this.commands = commands;
        this.hearing = hearing;
        this.speaker = speaker;
        this.step = step;
        this.platform = platform;
        this.log = log;
        Knows = knows;
        this.frontWindowTitle = frontWindowTitle;
        this.readFrontApp = readFrontApp;
        this.localCoder = localCoder;
        this.localMeetingsOn = localMeetingsOn ?? (() => false);
        this.localMeetingRecording = localMeetingRecording ?? (() => false);
        this.cortexActions = cortexActions;
        this.continuations = continuations;
        this.localDecks = localDecks;
        this.commandAfterWake = commandAfterWake;
        this.dictation = dictation;
    }

    /// <summary>Whether a name is one the app answers to (an app it can open); null when any is.</summary>
    public Func<string, bool>? Knows { get; }

    /// <summary>Whether what is heard now was addressed to the assistant (a fresh wake); null when everything is.</summary>
    public Func<bool>? ExpectsAddress { get; init; }

    public OfflineSessionState State { get; private set; } = OfflineSessionState.Idle;

    public bool IsActive => State.IsActive;

    /// <summary>Raised with each new state while the session runs.</summary>
    public event Action<OfflineSessionState>? Changed;

    /// <summary>Raised once when the session ends, with why.</summary>
    public event Action<string?>? Ended;

    /// <summary>Raised with the id of each command that ran.</summary>
    public event Action<string>? Ran;

    /// <summary>Raised after the session said its answer to an utterance.</summary>
    public event Action? Answered;

    /// <summary>The person asked to start recording a meeting.</summary>
    public event Action? MeetingRecorderRequested;

    /// <summary>The person asked to stop the meeting being recorded.</summary>
    public event Action? MeetingStopRequested;

    /// <summary>Listens until the hearing ends or the session is stopped; a second start does nothing.</summary>
    public async Task StartAsync()
    {
        if (Interlocked.Exchange(ref started, 1) == 1) return;
        var ct = stop.Token;
        string? reason = "stopped";
        Publish(State with { Phase = OfflineSessionPhase.Listening });
        try
        {
            while (!ct.IsCancellationRequested)
            {
                var heard = await NextAsync(ct).ConfigureAwait(false);
                if (heard is null)
                {
                    reason = "no_audio";
                    break;
                }
                await HandleAsync(heard, ct).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            reason = "failed";
            log?.Invoke("[offline] session failed error=" + e.GetType().Name);
        }
        End(reason);
    }

    /// <summary>Answers the question being asked; false when none is.</summary>
    public bool Answer(bool yes)
    {
        TaskCompletionSource<bool>? asked;
        lock (gate)
        {
            asked = question;
            question = null;
        }
        return asked?.TrySetResult(yes) ?? false;
    }

    /// <summary>Starts coding with the local model; false when there is no model to code with.</summary>
    public Task<bool> StartCodingAsync()
    {
        if (localCoder is not { IsAvailable: true } coder || !IsActive) return Task.FromResult(false);
        coder.Prepare();
        lock (gate) coderHold ??= coder.Hold();
        log?.Invoke("[offline] coding on model=" + (coder.ModelId ?? "-"));
        Publish(State with { Coding = true, Turns = State.Turns ?? [] });
        return Task.FromResult(true);
    }

    /// <summary>Stops coding and lets the model go.</summary>
    public void StopCoding()
    {
        IDisposable? hold;
        lock (gate)
        {
            hold = coderHold;
            coderHold = null;
        }
        hold?.Dispose();
        if (State.Coding) Publish(State with { Coding = false });
    }

    async Task HandleAsync(string heard, CancellationToken ct)
    {
        // When a fresh wake is required, words not following one are not answered; dictation goes on without one.
        if (!State.Dictating && ExpectsAddress is { } addressed && !addressed()) return;
        // Under a wake phrase, only what follows it is a command; the phrase alone makes the
        // next utterance the command. Dictation goes on without it.
        if (commandAfterWake is not null && !State.Dictating)
        {
            if (awake)
                awake = false;
            else if (commandAfterWake.CommandAfter(heard) is not { } spoken)
                return;
            else if (spoken.Length == 0)
            {
                awake = true;
                Publish(State with { Heard = heard, Missed = false });
                return;
            }
            else
                heard = spoken;
        }
        Publish(State with { Heard = heard, Missed = false });
        var words = OfflineCommands.Words(heard);

        if (dictation is not null && State.Dictating)
        {
            if (Says(words, StopDictating))
            {
                Publish(State with { Dictating = false });
                await SayAsync("Stopped dictating.", ct).ConfigureAwait(false);
                return;
            }
            if (!await dictation.WriteAsync(heard, ct).ConfigureAwait(false))
            {
                Publish(State with { Dictating = false });
                await SayAsync("I couldn't type there.", ct).ConfigureAwait(false);
            }
            return;
        }
        if (dictation is not null && Says(words, StartDictating))
        {
            Publish(State with { Dictating = true });
            await SayAsync("Dictating.", ct).ConfigureAwait(false);
            return;
        }

        if (localMeetingRecording() && Says(words, StopMeeting))
        {
            MeetingStopRequested?.Invoke();
            return;
        }
        if (localMeetingsOn() && !localMeetingRecording() && Says(words, StartMeeting))
        {
            MeetingRecorderRequested?.Invoke();
            return;
        }
        if (Says(words, WhatsInFront))
        {
            await SayAsync(await FrontLineAsync(ct).ConfigureAwait(false), ct).ConfigureAwait(false);
            return;
        }

        if (State.Coding && continuations is not null)
        {
            await CodeAsync(continuations, heard, ct).ConfigureAwait(false);
            return;
        }
        if (cortexActions is not null && After(words, NoteStarts) is { Length: > 0 } note)
        {
            var kept = cortexActions.SaveNote("Note", note);
            await SayAsync(kept ? "Noted." : "I couldn't keep that note.", ct).ConfigureAwait(false);
            return;
        }
        if (localDecks is { IsAvailable: true } deck && words.Split(' ').Any(DeckWords.Contains))
        {
            Publish(State with { Phase = OfflineSessionPhase.Writing, Slides = true });
            var said = await deck.EditAsync(heard, ct).ConfigureAwait(false);
            Publish(State with { Phase = OfflineSessionPhase.Listening, Slides = false });
            await SayAsync(said, ct).ConfigureAwait(false);
            return;
        }

        if (commands.Match(heard, Knows) is not { } command)
        {
            Publish(State with { Missed = true });
            log?.Invoke("[offline] no command matched");
            return;
        }
        if (command.AsksFirst && !await AskAsync(command, ct).ConfigureAwait(false))
        {
            await SayAsync("Okay, I left it.", ct).ConfigureAwait(false);
            return;
        }
        Publish(State with { Phase = OfflineSessionPhase.Writing });
        var result = await step(command.Intent, () => stop.IsCancellationRequested, ct).ConfigureAwait(false);
        if (result is FastPathResult.Miss miss)
        {
            log?.Invoke($"[offline] command={command.Id} platform={platform} outcome=miss reason={miss.Reason}");
            Publish(State with { Phase = OfflineSessionPhase.Listening, Missed = true });
            await SayAsync("I couldn't do that here.", ct).ConfigureAwait(false);
            return;
        }
        log?.Invoke($"[offline] command={command.Id} platform={platform} outcome=done");
        Publish(State with { Phase = OfflineSessionPhase.Landed });
        Ran?.Invoke(command.Id);
        Publish(State with { Phase = OfflineSessionPhase.Listening });
        Answered?.Invoke();
    }

    /// <summary>One coding turn: the request is shown as being written, then answered by what the turn did.</summary>
    async Task CodeAsync(IOfflineCoder coder, string asked, CancellationToken ct)
    {
        var turns = State.Turns ?? [];
        int number = turns.Count + 1;
        Publish(State with { Phase = OfflineSessionPhase.Writing, Turns = [.. turns, new CodingTurn(number, asked, null, true, 0)] });
        var turn = await coder.AskAsync(asked, ct).ConfigureAwait(false);
        var answer = turn.Kind switch
        {
            GameTurnKind.Made => "Your game is ready.",
            GameTurnKind.Refreshed => "I changed the game.",
            GameTurnKind.Styled => "Changed the look.",
            GameTurnKind.Undid => "I took that back.",
            _ => "I couldn't write that game.",
        };
        Publish(State with
        {
            Phase = turn.Kind == GameTurnKind.NotWritten ? OfflineSessionPhase.Listening : OfflineSessionPhase.Landed,
            Turns = [.. turns, new CodingTurn(number, asked, answer, false, 0)],
        });
        await SayAsync(answer, ct).ConfigureAwait(false);
    }

    /// <summary>The words after the first of <paramref name="starts"/> that begins them; null when none does.</summary>
    static string? After(string words, string[] starts) =>
        starts.Select(OfflineCommands.Words)
            .Where(start => words == start || words.StartsWith(start + " ", StringComparison.Ordinal))
            .Select(start => words[start.Length..].Trim())
            .FirstOrDefault();

    /// <summary>Asks before a command that wants a yes; answered by <see cref="Answer"/> or a spoken yes or no.</summary>
    async Task<bool> AskAsync(OfflineCommand command, CancellationToken ct)
    {
        var asked = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (gate) question = asked;
        var line = "Should I " + command.Phrases[0] + "?";
        Publish(State with { Phase = OfflineSessionPhase.Asking, Question = line });
        await SayAsync(line, ct).ConfigureAwait(false);
        // A spoken yes or no answers too; an utterance still being heard when the question is
        // answered otherwise is kept for the listening loop.
        while (!asked.Task.IsCompleted)
        {
            var next = pending ??= hearing.NextAsync(ct);
            if (await Task.WhenAny(asked.Task, next).ConfigureAwait(false) != next) break;
            pending = null;
            var reply = await next.ConfigureAwait(false);
            if (reply is null) Answer(false);
            else if (Says(OfflineCommands.Words(reply), Yes)) Answer(true);
            else if (Says(OfflineCommands.Words(reply), No)) Answer(false);
        }
        var yes = await asked.Task.WaitAsync(ct).ConfigureAwait(false);
        Publish(State with { Phase = OfflineSessionPhase.Listening, Question = null });
        return yes;
    }

    /// <summary>The next utterance, taking first one a question left unread.</summary>
    Task<string?> NextAsync(CancellationToken ct)
    {
        var next = pending ?? hearing.NextAsync(ct);
        pending = null;
        return next;
    }

    async Task<string> FrontLineAsync(CancellationToken ct)
    {
        if (readFrontApp is not null && await readFrontApp(ct).ConfigureAwait(false) is { } front)
            return $"That's {front.App}: {front.Title}.";
        if (frontWindowTitle is not null && await frontWindowTitle(ct).ConfigureAwait(false) is { } title)
            return $"That's {title}.";
        return "I can't tell what's in front.";
    }

    async Task SayAsync(string line, CancellationToken ct)
    {
        try
        {
            await speaker.SpeakAsync(line, null, ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is not (OperationCanceledException or OutOfMemoryException))
        {
            log?.Invoke("[offline] answer unsaid error=" + e.GetType().Name);
        }
        Answered?.Invoke();
    }

    static bool Says(string words, string[] phrases) =>
        phrases.Any(phrase => (" " + words + " ").Contains(" " + OfflineCommands.Words(phrase) + " ", StringComparison.Ordinal));

    void Publish(OfflineSessionState state)
    {
        State = state;
        if (state.IsActive) Changed?.Invoke(state);
    }

    void End(string? reason)
    {
        StopCoding();
        Answer(false);
        State = OfflineSessionState.Idle with { Reason = reason };
        HasEnded = true;
        log?.Invoke("[offline] session ended reason=" + reason);
        Ended?.Invoke(reason);
    }

    /// <summary>The session has ended for good.</summary>
    public bool HasEnded { get; private set; }

    /// <summary>Closes the microphone the session listens on, when the session holds one itself.</summary>
    public Task ReleaseMicAsync() =>
        hearing is Cortex.Core.Audio.IMicOwnership held ? held.ReleaseMicAsync() : Task.CompletedTask;

    /// <summary>Opens the microphone again after <see cref="ReleaseMicAsync"/>.</summary>
    public Task ReclaimMicAsync() =>
        hearing is Cortex.Core.Audio.IMicOwnership held ? held.ReclaimMicAsync() : Task.CompletedTask;

    /// <summary>Stops listening; the session ends once the hearing lets go.</summary>
    public void Stop() => stop.Cancel();

    public async ValueTask DisposeAsync()
    {
        stop.Cancel();
        await hearing.DisposeAsync().ConfigureAwait(false);
        stop.Dispose();
    }
}

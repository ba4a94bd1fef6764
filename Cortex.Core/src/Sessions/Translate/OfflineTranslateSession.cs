/*
 * Runs a translation entirely on this machine. StartAsync marks the state Running and starts
 * ListenAsync as a background loop. The loop takes one utterance at a time and passes it through
 * TranslateAsync, then AskAsync, then SpeakAsync, and only then takes the next one. Every state
 * change goes through Set under _gate. _running lets the loop and Stop agree on which of them ends
 * a run, and _speaking lets any new line, Interrupt or Stop cut the line being spoken. Repeats and
 * line actions run as separate tasks alongside the loop and use the same speaking slot.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;
using Cortex.Wire.Voice;

namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// A live translation that runs on this PC: its own hearing makes out one utterance at a time, the
/// local model says which of the pair's languages it is in and translates it into the other, and
/// the translation is spoken aloud. Muted, what is heard is dropped; with the voice muted, nothing
/// is spoken. An interruption cuts the line being spoken.
/// </summary>
public sealed class OfflineTranslateSession : ITranslateSession
{
    private readonly Func<IOfflineHearing> _hearing;
    private readonly ILocalModelEngine _engine;
    private readonly IOfflineSpeaker _speaker;
    private readonly string? _voice;
    private readonly Action<string> _log;
    /// <summary>
    /// Guards _state, _running and _speaking; the Changed handlers are always invoked outside it.
    /// </summary>
    private readonly object _gate = new();
    private TranslateState _state = TranslateState.Initial;
    /// <summary>
    /// Token source of the current listen loop, replaced at each start and cleared by Stop or by
    /// the loop's own end.
    /// </summary>
    private CancellationTokenSource? _running;
    /// <summary>
    /// At most one line is spoken at a time: each new SpeakAsync cancels the source held here and
    /// puts its own in its place.
    /// </summary>
    private CancellationTokenSource? _speaking;
    private bool _outputMuted;
    /// <summary>
    /// Numbers turn ids through Interlocked and is never reset, so ids stay unique across Clear and
    /// restarts.
    /// </summary>
    private int _turns;

    /// <param name="hearing">Opens the line's own hearing at each start.</param>
    /// <param name="voice">The voice lines are spoken in; the speaker's default when null.</param>
    public OfflineTranslateSession(Func<IOfflineHearing> hearing, ILocalModelEngine engine, IOfflineSpeaker speaker,
        string? voice, Action<string> log)
    {
        _hearing = hearing;
        _engine = engine;
        _speaker = speaker;
        _voice = voice;
        _log = log;
    }

    public bool Offline => true;

    public TranslateState State
    {
        get { lock (_gate) return _state; }
    }

    public event Action<TranslateState>? Changed;

    public event Action<TranslationExitTarget>? ExitRequested;

    /// <summary>Raised once the session has been disposed.</summary>
    public event Action? Disposed;

    public Task StartAsync(TranslateLanguagePair languages)
    {
        CancellationTokenSource running;
        lock (_gate)
        {
            // A second start while running changes nothing and raises no event.
            if (_state.IsRunning) return Task.CompletedTask;
            running = _running = new CancellationTokenSource();
        }
        Set(state => state with
        {
            Phase = TranslatePhase.Running,
            Status = TranslateStatus.Listening,
            Languages = languages,
            ErrorMessage = null,
            Notice = null,
            Captions = new TranslateCaptions([languages.Yours, languages.Theirs], null, null, null),
        });
        // The loop runs on the thread pool, so StartAsync returns before any hearing is opened;
        // the loop catches its own errors.
        _ = Task.Run(() => ListenAsync(running));
        return Task.CompletedTask;
    }

    private async Task ListenAsync(CancellationTokenSource running)
    {
        var ct = running.Token;
        string? failed = null;
        // A fresh hearing is made for each run and disposed in the finally block; the engine hold
        // is released only when the method returns, after the final state change.
        var hearing = _hearing();
        _engine.Prepare();
        using var hold = _engine.Hold();
        try
        {
            while (!ct.IsCancellationRequested)
            {
                var heard = await hearing.NextAsync(ct).ConfigureAwait(false);
                // A null from the hearing ends the loop cleanly, and the run then ends as Ended.
                if (heard is null) break;
                // Muted utterances are taken and dropped, not queued, because Muted is read anew
                // for each one.
                if (State.Muted || string.IsNullOrWhiteSpace(heard)) continue;
                // This is awaited, so the next utterance is taken only after this one has been
                // translated and its speech has finished or been cut.
                await TranslateAsync(heard.Trim(), ct).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
        }
        catch (Exception e)
        {
            failed = "Translation on this PC stopped: " + e.Message;
            _log($"[translate] offline failed error={e.GetType().Name}: {e.Message}");
        }
        finally
        {
            await hearing.DisposeAsync().ConfigureAwait(false);
        }
        lock (_gate)
        {
            // When Stop or a newer start has replaced _running, that caller owns the state and
            // this loop ends without changing it.
            if (!ReferenceEquals(_running, running)) return;
            _running = null;
        }
        Set(state => state with
        {
            Phase = failed is null ? TranslatePhase.Ended : TranslatePhase.Failed,
            ErrorMessage = failed,
            Speaking = false,
        });
    }

    /// <summary>Adds the heard line as a turn, translates it, and speaks the translation.</summary>
    private async Task TranslateAsync(string heard, CancellationToken ct)
    {
        // StartAsync always sets Languages, and a SetLanguages made mid-run is picked up at the
        // next utterance.
        var pair = State.Languages!;
        // For example, the third utterance heard since construction gets the id "offline-3".
        var id = "offline-" + Interlocked.Increment(ref _turns);
        // The turn is shown straight away with the heard text, not yet final, while the model
        // works.
        Set(state => state with
        {
            Status = TranslateStatus.Translating,
            Turns = [.. state.Turns, new TranslateTurn(id, true, null, heard, null, false)],
        });
        var (language, translated) = await AskAsync(heard, pair, null, ct).ConfigureAwait(false);
        // With the pair en/fr, "fr" gives false and "en" or a null language gives true; with a
        // detecting pair, only the language Yours counts as yours, so a null language gives false.
        var fromYou = !string.Equals(language, pair.Theirs, StringComparison.OrdinalIgnoreCase)
            && (pair.IsDetecting ? string.Equals(language, pair.Yours, StringComparison.OrdinalIgnoreCase) : true);
        // Replaces the turn by id; if Clear removed it meanwhile, the translation is not added
        // back.
        Set(state => state with
        {
            Status = TranslateStatus.Listening,
            Turns = [.. state.Turns.Select(turn => turn.Id == id
                ? new TranslateTurn(id, fromYou, language, heard, translated, true)
                : turn)],
            CanRepeat = translated is not null,
            Captions = new TranslateCaptions([pair.Yours, pair.Theirs], translated, heard,
                fromYou ? pair.Theirs : pair.Yours),
        });
        // Translated is null only when the model answered empty, and then nothing is spoken.
        if (translated is not null)
            await SpeakAsync(translated, ct).ConfigureAwait(false);
    }

    /// <summary>
    /// Asks the local model for the line's language and its translation into the pair's other
    /// language (or into <paramref name="into"/>); an answer that is not the asked JSON is taken
    /// as the translation itself.
    /// </summary>
    private async Task<(string? Language, string? Translated)> AskAsync(string heard, TranslateLanguagePair pair,
        string? into, CancellationToken ct)
    {
        // With into null, the model has to work out the direction itself; a detecting pair names
        // "another language" in place of Theirs.
        var task = into is null
            ? $"The line is in one of two languages: {pair.Yours} or {(pair.IsDetecting ? "another language" : pair.Theirs)}. "
              + $"Translate it into the other one ({pair.Yours} when it is not in {pair.Yours})."
            : $"Translate the line into {into}.";
        var request = new JsonObject
        {
            ["messages"] = new JsonArray(
                new JsonObject
                {
                    ["role"] = "system",
                    ["content"] = "You translate spoken lines. " + task
                        + " Reply with JSON only: {\"language\": the line's language code, \"translation\": the translation}.",
                },
                new JsonObject { ["role"] = "user", ["content"] = heard }),
            ["temperature"] = 0,
        };
        // A null or blank answer gives (null, null).
        var answer = (await _engine.CompleteAsync(request, ct).ConfigureAwait(false))?.Trim();
        if (string.IsNullOrEmpty(answer)) return (null, null);
        try
        {
            // A reply whose "translation" is not a string throws one of the caught exceptions and
            // falls through to the raw answer.
            var reply = JsonNode.Parse(answer) as JsonObject;
            var translation = reply?["translation"]?.GetValue<string>();
            if (translation is not null)
                return (reply?["language"]?.GetValue<string>(), translation);
        }
        catch (Exception e) when (e is JsonException or InvalidOperationException or FormatException)
        {
        }
        // The whole trimmed answer becomes the translation with no language, which counts as yours
        // for a pair that is not detecting.
        return (null, answer);
    }

    private async Task SpeakAsync(string text, CancellationToken ct)
    {
        // Read once before speaking; muting while a line is spoken stops it through Interrupt.
        if (_outputMuted) return;
        CancellationTokenSource speaking;
        lock (_gate)
        {
            // Linking to ct means cancelling the run also cuts the speech; the callers that pass
            // CancellationToken.None can be cut only through _speaking.
            _speaking?.Cancel();
            speaking = _speaking = CancellationTokenSource.CreateLinkedTokenSource(ct);
        }
        Set(state => state with { Status = TranslateStatus.Speaking, Speaking = true });
        try
        {
            await _speaker.SpeakAsync(text, _voice, speaking.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (speaking.IsCancellationRequested)
        {
        }
        finally
        {
            lock (_gate)
            {
                // Clears the field only if no newer line has taken the slot in the meantime.
                if (ReferenceEquals(_speaking, speaking)) _speaking = null;
            }
            speaking.Dispose();
            // After Stop the state is no longer running, so it is left as Stop set it.
            Set(state => state.IsRunning ? state with { Status = TranslateStatus.Listening, Speaking = false } : state);
        }
    }

    /// <summary>Cuts the line being spoken; listening goes on.</summary>
    public void Interrupt()
    {
        lock (_gate) _speaking?.Cancel();
    }

    public void Stop()
    {
        CancellationTokenSource? running;
        lock (_gate)
        {
            // Taking _running out under the lock makes the loop's end check fail, so Ended is set
            // only once, here.
            running = _running;
            _running = null;
            _speaking?.Cancel();
        }
        // Stop when nothing is running raises no event.
        if (running is null) return;
        running.Cancel();
        Set(state => state with { Phase = TranslatePhase.Ended, Speaking = false });
    }

    /// <summary>
    /// The caption language list is kept, and the turn counter is not reset.
    /// </summary>
    public void Clear() => Set(state => state with
    {
        Turns = [],
        CanRepeat = false,
        Captions = state.Captions is null ? null : state.Captions with { Text = null, Heard = null, Language = null },
    });

    public void SetLanguages(TranslateLanguagePair languages) => Set(state => state with { Languages = languages, Detected = false });

    public void SetMuted(bool muted) => Set(state => state with { Muted = muted, Amplitude = muted ? 0 : state.Amplitude });

    public void SetOutputMuted(bool muted)
    {
        _outputMuted = muted;
        if (muted) Interrupt();
    }

    public void RepeatLast()
    {
        var last = State.Turns.LastOrDefault(turn => turn.Translated is not null);
        // Runs as a separate task, so the loop keeps listening while the line is spoken.
        if (last is not null) _ = SpeakAsync(last.Translated!, CancellationToken.None);
    }

    public void LineAction(string? turnId, TranslationLineAction action)
    {
        var state = State;
        // A null turnId picks the last turn of all; if that turn has no translation yet, nothing
        // happens.
        var turn = state.Turns.LastOrDefault(candidate => turnId is null || candidate.Id == turnId);
        if (turn?.Translated is null || state.Languages is not { } pair) return;
        // Any action other than SayAgain and SayClearer translates the line the other way.
        _ = action switch
        {
            TranslationLineAction.SayAgain => SpeakAsync(turn.Translated, CancellationToken.None),
            TranslationLineAction.SayClearer => SayClearerAsync(turn.Translated),
            _ => OtherWayAsync(turn, pair),
        };
    }

    private async Task SayClearerAsync(string translated)
    {
        var request = new JsonObject
        {
            ["messages"] = new JsonArray(
                new JsonObject { ["role"] = "system", ["content"] = "Say this again in the same language, slower and plainer, with short simple words. Reply with the line only." },
                new JsonObject { ["role"] = "user", ["content"] = translated }),
        };
        // An empty reply falls back to speaking the original translation.
        var clearer = (await _engine.CompleteAsync(request, CancellationToken.None).ConfigureAwait(false))?.Trim();
        await SpeakAsync(string.IsNullOrEmpty(clearer) ? translated : clearer, CancellationToken.None).ConfigureAwait(false);
    }

    private async Task OtherWayAsync(TranslateTurn turn, TranslateLanguagePair pair)
    {
        // With the pair en/fr, a line of yours goes into "en" and a line of theirs into "fr", or
        // into "en" when Theirs is Detect.
        var into = turn.FromYou ? pair.Yours : pair.Theirs == TranslateLanguagePair.Detect ? pair.Yours : pair.Theirs;
        var (_, translated) = await AskAsync(turn.Heard, pair, into, CancellationToken.None).ConfigureAwait(false);
        if (translated is null) return;
        // Only Translated is replaced; the turn's language and side are kept.
        Set(state => state with
        {
            Turns = [.. state.Turns.Select(candidate => candidate.Id == turn.Id ? candidate with { Translated = translated } : candidate)],
        });
        await SpeakAsync(translated, CancellationToken.None).ConfigureAwait(false);
    }

    /// <summary>
    /// The change runs under the lock, so concurrent changes never lose each other's fields.
    /// </summary>
    private void Set(Func<TranslateState, TranslateState> change)
    {
        TranslateState next;
        lock (_gate) next = _state = change(_state);
        Changed?.Invoke(next);
    }

    /// <summary>
    /// Returns without waiting for the listen loop to wind down.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        Stop();
        Disposed?.Invoke();
        return ValueTask.CompletedTask;
    }
}

namespace Cortex.App.Modes.Tour;

using System.Windows.Input;
using Cortex.App.Call;
using Cortex.App.Shared;

/// <summary>
/// Walks one mode's tour. A sign, not a button — it never starts a call, a coding session or a recording itself: it waits for
/// the app to do so and then confirms. Each step looks for what the step is *about* — and if that does not show in a while,
/// the same card nudges.
/// </summary>
public sealed class ModeTourStore : ObservableObject {
    private readonly Action<ModeTourAction> run;
    private readonly Action<string> log;
    private readonly TimeProvider time;
    private readonly Func<bool> doneTargetShowing;
    // The same beat the call's ending lets: a tour that ends with the call waits for the person to finish their word.
    private readonly Action<Action> later;
    private readonly Func<bool> noInternet;
    private readonly HashSet<ModeTourEvent> seen = [];
    // What the person said, in the order it was said.
    private readonly List<ModeTourSaid> said = [];
    private ModeTour? tour;
    private int index;
    // How many of this step's things to wait for, in order, have happened.
    private int met;
    private bool done;
    private bool engaged;
    // Counts every start and end, so a callback that arrives after the tour has moved on knows it is late.
    private int generation;
    private DateTimeOffset startedAt, stepAt, metAt, quietSince, doneAt;
    // Set once the finished card has been up long enough; the tour may carry on underneath it.
    private bool cardGone;
    // Only one of these shows at a time, and the nudge takes precedence.
    private ModeTourReaction? reaction;
    private ModeTourNudge? nudge;
    private bool lost;
    private bool skipped;
    // Numbers the lines said, and counts every change to them.
    private int saidIds, saidVersion;
    // How long the last dictation took to type, and whether it was cleaned.
    private TimeSpan? typedIn;
    private bool typedCleaned;
    // Which key the card points at, and the score the finished card closes with.
    private ModeTourPress press;
    private int dictations, dictatedWords, fillersCut, fixes, timed;
    private TimeSpan timedTotal;

    /// <param name="run">Runs a step's attached action. The page that owns the buttons is the one with a right to perform them.</param>
    public ModeTourStore(Action<ModeTourAction> run, Action<string> log, TimeProvider? time = null,
        Func<bool>? doneTargetShowing = null, Action<Action>? later = null, Func<bool>? noInternet = null)
    {
        this.run = run;
        this.log = log;
        this.time = time ?? TimeProvider.System;
        this.doneTargetShowing = doneTargetShowing ?? (() => false);
        // Without a deferral, a call's end ends the tour at once.
        this.later = later ?? (action => action());
        this.noInternet = noInternet ?? (() => false);
        PrimaryCommand = new RelayCommand(Primary, null);
        EndCommand = new RelayCommand(() => End(ModeTourEndWhy.EndTour), null);
        LeaveCommand = new RelayCommand(Leave, null);
        NextCommand = new RelayCommand(() => Next("button"), null);
        SkipCommand = new RelayCommand(() => Skip(), null);
        ChooseCommand = new RelayCommand<ModeTourChoice>(choice => Choose(choice), null);
    }

    public ModeTour? Tour => tour;
    public bool IsRunning => tour != null;
    public bool IsDone => done;
    /// <summary>The step on show right now.</summary>
    public ModeTourStep? Step => tour is not { } current || done || index >= current.Steps.Count ? null : current.Steps[index];
    /// <summary>What the step is waiting for now - the one the card is about - or nothing once there is nothing left to wait for.</summary>
    public ModeTourEvent? Awaits => Step is not { } step || met >= step.Waits.Count ? null : step.Waits[met];

    public string Title => tour is not { } t ? "" : done ? ModeTourText.DoneTitle(t.Name) : ShowsChoices ? t.Name : ModeTourText.Title(t.Name, index + 1, t.Steps.Count);

    // The step's own sentence until what it waits for has happened; then its met line, where it has one.
    public string Line => tour is not { } t ? "" : done ? (skipped ? t.DoneSkipped ?? t.Done : t.Done) : Step is not { } step ? "" : Awaits is null ? step.MetLine ?? step.Line : step.Line;

    /// <summary>The words the person could say for what the step is waiting on, if the step offers any. Shown but not spoken:
    /// the step's own sentence stays put and readable, and this is shown beside it.</summary>
    public string? Say => Awaits is null && Step?.MetLine is not null ? null : Step is { } step && met < step.Says.Count ? step.Says[met] : Step?.Say;
    public bool HasSay => !string.IsNullOrEmpty(Say);
    // Meeting tours offer it as a suggestion; the rest quote it.
    public string SayShown => HasSay ? ModeTours.RecordsMeeting(Tour?.Id) ? "Try something like: “" + Say + "”" : "“" + Say + "”" : "";

    /// <summary>The nudge for a long silence, else the reaction to something the app saw.</summary>
    public string? ReactionLine => nudge?.Line ?? reaction?.Line;
    public bool HasReaction => !string.IsNullOrEmpty(ReactionLine);

    /// <summary>The newest line the person has said, if any.</summary>
    public IReadOnlyList<ModeTourSaid> Said => said.Count == 0 ? [] : [said[^1]];

    /// <summary>Goes up every time the lines said change.</summary>
    public int SaidVersion => saidVersion;

    /// <summary>Whether there is something to say the person has said.</summary>
    public bool ShowsSaid => IsRunning && said.Count > 0;

    /// <summary>The newest line said, as one readable sentence.</summary>
    public string SaidSpoken => said.Count == 0 ? "" : ModeTourText.SaidSpoken(said[^1]);

    /// <summary>Which key the card points at while the tour runs.</summary>
    public ModeTourPress Press => IsRunning ? press : ModeTourPress.None;
    public string PressLabel => ModeTourText.PressLabel(Press);

    /// <summary>How the last dictation was typed, shown once its line has landed.</summary>
    public string? Result => IsRunning && !done && (said.Count == 0 || said[^1].IsLanded) && typedIn is { } outTime ? ModeTourText.Typed(outTime, typedCleaned, noInternet()) : null;

    public bool HasResult => Result is not null;

    /// <summary>The tour, summed - only ever known by one that was actually run through.</summary>
    public ModeTourRecap? Recap => IsRunning && done && dictations > 0
        ? new(dictations, dictatedWords, fillersCut, timed == 0 ? null : timedTotal / timed, noInternet(), fixes)
        : null;

    // Only when there is something above it to have done - on the card saying what came of the dictation.
    public string? LineLead => (ShowsSaid || HasResult) && Step is not null ? "Next:" : null;

    /// <summary>How far through the tour the person is, from 0 to 1 - the steps already passed over all of them.</summary>
    public double Progress => tour is not { } t ? 0 : !done && t.Steps.Count > 0 ? (double)index / t.Steps.Count : 1;

    public ModeTourTarget Target => tour is { } t && t.Steps is { Count: > 0 } ? done ? (t.DoneTarget ?? t.Steps[Math.Min(index, t.Steps.Count - 1)].Target) : t.Steps[Math.Min(index, t.Steps.Count - 1)].Target : ModeTourTarget.None;
    /// <summary>Whether the card shows a button: the reaction's, or the step's own where it has an action and a label.</summary>
    public bool ShowsPrimary => Offered is not null || Step is { Action: not ModeTourAction.None } step && step.ActionLabel is { Length: > 0 };

    /// <summary>The reaction's button, where it has an action and a label and no nudge is showing. Null rather than
    /// half-empty (text but nothing to do).</summary>
    ModeTourReaction? Offered => nudge is null && reaction is { Action: not ModeTourAction.None, ActionLabel: { Length: > 0 } } ? reaction : null;

    /// <summary>Whether the person can move straight on - a step with a next button and nothing left to wait for.</summary>
    public bool ShowsNext => Step is { NextLabel: { Length: > 0 } } && Awaits is null;
    public string NextText => ShowsNext ? Step!.NextLabel! : "";

    /// <summary>How much of the hold is left: the longer of the two clocks, never below zero.</summary>
    public TimeSpan NextIn => Step is not { } step || !ShowsNext ? TimeSpan.Zero : Longest(step.ShownAtLeast - (time.GetUtcNow() - stepAt), step.HeldAfterMet - (time.GetUtcNow() - metAt));

    public string PrimaryText => Offered?.ActionLabel ?? (ShowsPrimary ? Step!.ActionLabel! : "");
    public bool ShowsEnd => IsRunning && !done;
    /// <summary>Whether the person can move on without doing the thing - never past a step that waits for something to be set up.</summary>
    public bool ShowsSkip => Step is { Action: ModeTourAction.None } && !ShowsChoices && !ShowsNext && !lost && (Awaits is not { } wait || !SetsUp.Contains(wait));

    public IReadOnlyList<ModeTourChoice> Choices => Step?.Choices ?? NoChoices;

    public bool ShowsChoices => Choices.Count > 0;
    public string SkipText => "Skip";

    // The word alone would not say what it skips, so the screen reader gets the whole of it.
    public string SkipName => "Skip this step";
    public bool ShowsLeave => done;
    public string EndText => "End tour";
    public string LeaveText => "Done";

    public ICommand PrimaryCommand { get; }
    public ICommand EndCommand { get; }
    public ICommand LeaveCommand { get; }
    public ICommand NextCommand { get; }
    public ICommand SkipCommand { get; }
    public ICommand ChooseCommand { get; }

    /// <summary>Fires when a tour begins - at the start, and again when a choice hands on to another.</summary>
    public event Action<ModeTour>? Started;

    /// <summary>Fires when a dictation lands with words taken out, with just the words that were dropped, in order.</summary>
    public event Action<IReadOnlyList<ModeTourWord>>? CutLanded;

    // Who ended the call that ended the tour, if a call did.
    public CallEndSource? LastEndBy { get; private set; }
    public event Action<ModeTourEndWhy>? Ended;
    /// <summary>Fires when the person skips a step.</summary>
    public event Action? Skipped;

    /// <summary>Starts it, ending whatever tour was walking - never two at once.</summary>
    public void Start(ModeTour next)
    {
        // One habit at a time: the card is the only one there is, and a new tour replaces whatever was being taught.
        End(ModeTourEndWhy.TryAnother);
        // A handler on Ended may already have started another tour; that one stands and this start
        // gives way to it.
        if (tour != null) return;
        tour = next;
        var start = ++generation;
        index = met = 0;
        seen.Clear();
        lost = skipped = false;
        startedAt = time.GetUtcNow();
        log($"[tour] start id={next.Id} steps={next.Steps.Count}");
        Started?.Invoke(next);
        // A Started handler may itself start or end a tour, which changes generation; only the
        // tour that is still current arrives at its first step.
        if (start == generation) Arrive(0);
    }

    /// <summary>Something happened in the app - only these can move the card.</summary>
    public void Handle(ModeTourEvent happened)
    {
        // Nothing moves while no tour runs or once the tour is done.
        if (Step is not { } step) return;
        var current = tour!;
        var wasLost = lost;
        // Every event is kept, matched or not, for MetEarlier on later steps and for Needs when
        // skipping.
        seen.Add(happened);
        // Losing what dictation depends on, or setting it up again, is always worth knowing.
        if (Drops.Contains(happened)) lost = true;
        else if (SetsUp.Contains(happened)) lost = false;
        if (met < step.Waits.Count && step.Waits[met] == happened)
        {
            met++;
            // The hold after meeting is measured from the last wait, not the first.
            if (met == step.Waits.Count) metAt = time.GetUtcNow();
            // What lands is about *this* thing, not whatever the nudge was saying about earlier silence.
            Handled(null);
            // A step not yet read stays up; Tick advances it once both clocks have run.
            if (met == step.Waits.Count && Read(step)) { Advance(); return; }
            RaiseAll();
            return;
        }
        // A thing's own note takes its place for the rest of this step, but is not saved for later -
        // what came next is still expected.
        if (step.Reactions.TryGetValue(happened, out var reaction))
        {
            log($"[tour] reaction id={current.Id} n={index + 1} event={happened}");
            Handled(reaction);
            RaiseAll();
            return;
        }
        log($"[tour] unhandled id={current.Id} n={index + 1} event={happened}");
        // Otherwise the card only changes if the loss did.
        if (lost != wasLost) RaiseAll();
    }

    /// <summary>What was heard - said as it arrives, not at the end - or, once the key goes up, the fact of it.</summary>
    // Identified by the number a live voice has always had, not by its transcript: two turns can transcribe to the same words
    // ("yes" isn't rare) and someone clicking them needs to pick out which one is being clicked.
    public void Hearing(int turn, string words, bool pressing)
    {
        if (!IsRunning) return;
        if (!pressing)
        {
            // On key up, lines still unlanded from other turns go; this turn's line stays to be
            // filled by Typed.
            if (said.RemoveAll(line => !line.IsLanded && line.Turn != turn) > 0) SaidChanged();
            return;
        }
        // Turn 0, blank words and anything after the tour is done are not shown.
        if (turn == 0 || string.IsNullOrWhiteSpace(words) || done) return;
        var line = said.FindIndex(line => line.Turn == turn);
        if (line < 0) Place(new(++saidIds, turn, words, null));
        else if (said[line].IsLanded || said[line].Heard == words) return;
        else said[line] = said[line] with { Heard = words };
        SaidChanged();
    }

    /// <summary>It stopped without a word - nothing to correct, so the line in progress goes. Landed lines stay.</summary>
    public void NotTyped(int turn)
    {
        if (!IsRunning) return;
        if (said.RemoveAll(line => line.Turn == turn && !line.IsLanded) > 0) SaidChanged();
    }

    /// <summary>It arrived - [dropped] is every word, with those the editing took out marked, when it took any out at all.</summary>
    public void Typed(int turn, TimeSpan after, string typed, IReadOnlyList<ModeTourWord>? dropped = null)
    {
        if (!IsRunning) return;
        // A null separator array splits on whitespace; runs of spaces give no empty words.
        var words = typed.Split(default(char[]), StringSplitOptions.RemoveEmptyEntries);
        var cleaned = dropped?.Any(word => word.Dropped) == true;
        // Without anything dropped, the line is just the words typed.
        var landed = cleaned ? dropped! : [.. words.Select(word => new ModeTourWord(word, false))];
        dictations++;
        dictatedWords += words.Length;
        if (cleaned)
        {
            // Fillers are dropped words with no Fix; a word carrying a Fix counts as a fix whether
            // or not it was dropped.
            fillersCut += dropped!.Count(word => word.Dropped && word.Fix is null);
            fixes += dropped!.Count(word => word.Fix is not null);
        }
        // Zero or negative times are left out of the average. Example: timings of 400ms, 0 and
        // 800ms give an average of 600ms over two.
        if (after > TimeSpan.Zero)
        {
            timed++;
            timedTotal += after;
        }
        // An untimed dictation clears the shown time, which hides Result.
        typedIn = after > TimeSpan.Zero ? after : null;
        typedCleaned = cleaned;
        // Landed on the *same* line the turn was heard on, so it stays put in the conversation.
        var line = said.FindIndex(line => line.Turn == turn);
        if (line >= 0) said[line] = said[line] with { Landed = landed };
        else Place(new(++saidIds, turn, "", landed));
        // Older landed lines go: only the newest landed line stays.
        Trim();
        SaidChanged();
        // Only the dropped words are handed on, in their order.
        if (cleaned) CutLanded?.Invoke([.. dropped!.Where(word => word.Dropped)]);
    }

    /// <summary>Which key the card now points at.</summary>
    // What it already is costs nothing.
    public void PressShows(ModeTourPress now) { if (IsRunning && press != now) { press = now; RaiseAll(); } }

    /// <summary>Inserted in the order they were said, not the order they arrive in, so a later turn arriving first does not
    /// shuffle what the person did not shuffle.</summary>
    private void Place(ModeTourSaid line)
    {
        // Strictly greater, so a second line for the same turn goes after the first.
        var before = said.FindIndex(other => other.Turn > line.Turn);
        if (before < 0) said.Add(line);
        else said.Insert(before, line);
    }

    // Only the newest landed line stays; landed lines before it go.
    private void Trim()
    {
        // Walks down from just before the newest landed line, so removals never shift an index
        // still to be visited. Lines not yet landed stay. Example: [landed 1, heard 2, landed 3]
        // becomes [heard 2, landed 3].
        for (var older = said.FindLastIndex(line => line.IsLanded) - 1; older >= 0; older--)
            if (said[older].IsLanded) said.RemoveAt(older);
    }

    private void SaidChanged() { saidVersion++; RaiseAll(); }

    public void Dictating(bool now) => Engaged(now);
    public void Hearing(bool now) => Engaged(now);

    private void Engaged(bool now)
    {
        // The silence clock restarts on both starting and stopping, so the nudges count from the
        // last change.
        if (Step is null || engaged == now) return;
        engaged = now;
        quietSince = time.GetUtcNow();
        if (nudge is not null)
        {
            nudge = null;
            RaiseAll();
        }
    }

    public bool ShowsCard => IsRunning && !cardGone;

    // Called by the page's own clock, so there is only ever one - and so every test can run one by hand.
    public void Tick()
    {
        if (done) { TickDone(); return; }
        // A step with nothing left to wait for moves on once it has been read.
        if (Step is { } step && !ShowsChoices && met == step.Waits.Count && Read(step)) { Advance(); return; }
        // No nudge while the person is dictating or being heard, nor once nothing is awaited.
        if (Step is not { } current || engaged || Awaits is null) return;
        var quiet = time.GetUtcNow() - quietSince;
        // The longest thing this step offers that the silence has been going on for, not just the most recent one:
        // a specific explanation - "your microphone looks off" rather than "try pressing it" - has to still be
        // available once the silence is longer than that hint, not overwritten by it.
        var nudge = current.Nudges.Where(n => n.After <= quiet).MaxBy(n => n.After);
        // The same nudge already showing raises nothing, so the clock can tick without churning
        // the card.
        if (nudge is null || nudge == this.nudge) return;
        this.nudge = nudge;
        RaiseAll();
    }

    /// <summary>Hands over to the tour the person chose.</summary>
    public bool Choose(ModeTourChoice choice)
    {
        // A choice not offered by the current step is refused; a non-empty Choices means a step
        // and so a tour.
        if (choice is null || !Choices.Contains(choice)) return false;
        var taking = tour!;
        var next = choice.Tour;
        log($"[tour] choose id={taking.Id} to={next.Id}");
        // Unlike Start, seen, lost and skipped are kept, so what already happened still counts for
        // MetEarlier and Needs in the chosen tour.
        tour = next;
        var start = ++generation;
        startedAt = time.GetUtcNow();
        Started?.Invoke(next);
        if (start == generation) Arrive(0);
        return true;
    }

    /// <summary>Moves straight on - for the pace the person sets themselves.</summary>
    public bool Next(string by)
    {
        if (!ShowsNext) return false;
        log($"[tour] next id={tour!.Id} n={index + 1} by={by}");
        Advance();
        return true;
    }

    public bool Skip()
    {
        if (!ShowsSkip) return false;
        var current = tour!;
        var step = index;
        // The press that brought this step up must not also skip it.
        if (JustShown)
        {
            log($"[tour] skip id={current.Id} step={step + 1} outcome=ignored why=just_shown");
            return false;
        }
        // Steps that need something none of which has happened would be unseeable after the skip, so those go too.
        var target = step + 1;
        // Example: skipping step 2 when steps 3 and 4 each need CallStarted and it has not been
        // seen lands on step 5, or on the finished card if there is none.
        while (target < current.Steps.Count && current.Steps[target].Needs is { Count: > 0 } needs && !needs.Any(seen.Contains))
            target++;
        log($"[tour] skip id={current.Id} step={step + 1} to={(target < current.Steps.Count ? $"{target + 1}" : "done")}");
        // Captured up front: whatever the action raises must not reopen a card somebody has left.
        var start = generation;
        // Only a skip that left something unawaited counts as skipped, which switches the finished
        // line to DoneSkipped where the tour has one.
        if (Awaits is not null) skipped = true;
        if (Awaits is not null && current.Steps[step].OnSkip is { } followUp and not ModeTourAction.None) { log($"[tour] action id={current.Id} n={step + 1} action={followUp} on_skip=true"); run(followUp); }
        // If the action moved the tour on, this card is gone with it.
        if (start != generation) return true;
        // Only if the action left the step where it was; an action can move the tour on through
        // Handle and Advance without changing generation, and arriving again would skip a step
        // twice.
        if (index == step) Arrive(target);
        // Arrive's own action may have moved the tour on; Skipped is not raised for a tour that is
        // no longer this one.
        if (start == generation) Skipped?.Invoke();
        return true;
    }

    // Only from the last card, while it is still up.
    public void Leave()
    {
        // Once the card is gone, Done no longer ends the tour; TickDone or PutCardAway does.
        if (done && !cardGone) End(ModeTourEndWhy.Done);
    }

    /// <summary>The person's call ended, by whatever route - what the tutor was walking them through is over. Deferred one step:
    /// a hang-up joins off its own worker thread, so the call record says it has ended before the person's last words have
    /// landed - without this, a tour about a call ends the instant it ends, with nothing left to say about it.</summary>
    public void PersonEnded(CallEndSource by)
    {
        if (tour is not { } start) return;
        // Captured now, since the deferred call may run after a Start, Choose or End.
        var generation = this.generation;
        // A tour that has since moved on is not ended by a call it no longer belongs to.
        later(() => { if (generation == this.generation) End(ModeTourEndWhy.CallEnded, by); });
    }

    public void End(ModeTourEndWhy why, CallEndSource? by = null)
    {
        if (tour is not { } current) return;
        var where = done ? "done" : $"{index + 1}/{current.Steps.Count}";
        log($"[tour] end id={current.Id} why={why}{(by is { } v ? " by=" + v.ToString().ToLowerInvariant() : "")} at={where}");
        tour = null;
        // Bumping generation here is what makes a deferred PersonEnded, or a Skip or Start still
        // in progress, see that it is late.
        generation++;
        done = cardGone = false;
        said.Clear();
        saidVersion++;
        typedIn = null;
        typedCleaned = false;
        press = ModeTourPress.None;
        dictations = dictatedWords = fillersCut = fixes = timed = 0;
        timedTotal = TimeSpan.Zero;
        engaged = false;
        reaction = null;
        nudge = null;
        LastEndBy = by;
        RaiseAll();
        // Raised only after everything is cleared, so a handler that starts another tour begins
        // from a blank store.
        Ended?.Invoke(why);
    }

    /// <summary>The button the step is offering now - the reaction's own, where there is one.</summary>
    private void Primary()
    {
        // The reaction's button comes first and is not held back by JustShown, since it did not
        // arrive with the step.
        if (Offered is { Action: var reactionAction } reacted)
        {
            log($"[tour] action id={tour!.Id} n={index + 1} action={reactionAction} by=reaction");
            // Only the card that had the reaction: the step under it still owes [Awaits], and a stale note must not survive it.
            reaction = null;
            RaiseAll();
            run(reactionAction);
            return;
        }
        // A step with no action gives the button nothing to do.
        if (Step is not { Action: var action } step || action == ModeTourAction.None) return;
        // The press that brought this step up must not also act on it.
        if (JustShown) { log($"[tour] action id={tour!.Id} n={index + 1} action={action} outcome=ignored why=just_shown"); return; }
        log($"[tour] action id={tour!.Id} n={index + 1} action={action} by=button");
        run(action);
    }

    /// <summary>
    /// Measured from stepAt, which only Arrive sets.
    /// </summary>
    private bool JustShown => time.GetUtcNow() - stepAt < JustShownFor;
    /// <summary>
    /// The larger of the two, floored at zero. Example: 2s and -1s give 2s; -3s and -1s give zero.
    /// </summary>
    private static TimeSpan Longest(TimeSpan a, TimeSpan b) => a > b ? (a > TimeSpan.Zero ? a : TimeSpan.Zero) : b > TimeSpan.Zero ? b : TimeSpan.Zero;
    /// <summary>
    /// Both clocks must have run. Example: ShownAtLeast 3s and HeldAfterMet 1s, with the last wait
    /// met 2.5s after arrival: the step is read at 3.5s.
    /// </summary>
    private bool Read(ModeTourStep step) => time.GetUtcNow() - stepAt >= step.ShownAtLeast && time.GetUtcNow() - metAt >= step.HeldAfterMet;

    private void Advance()
    {
        var current = tour!;
        log($"[tour] step id={current.Id} n={index + 1} ms={Ms(time.GetUtcNow() - stepAt)}");
        Arrive(index + 1);
    }

    private void Arrive(int next)
    {
        var current = tour!;
        index = next;
        met = 0;
        // metAt starts at arrival, so a step with nothing to wait for measures HeldAfterMet from
        // when it appeared.
        stepAt = metAt = time.GetUtcNow();
        // Whatever the card was saying belonged to the step before.
        Handled(null);
        // index is left at Steps.Count after the last step, which is why Target clamps with
        // Math.Min.
        if (index >= current.Steps.Count) { Finish(current); return; }
        var step = current.Steps[index];
        // A step whose every thing to wait on has already happened needs to wait for nothing - not for a fresh
        // notification that will not come a second time.
        var metEarlier = step.MetEarlier is { Count: > 0 } earlier && earlier.All(seen.Contains);
        if (metEarlier)
        {
            // Setting met to the count leaves Awaits null, so the met line and next button show at
            // once.
            met = step.Waits.Count;
            log($"[tour] met_earlier id={current.Id} n={index + 1}");
        }
        RaiseAll();
        if (step.OnArrival is { } arrived and not ModeTourAction.None) { log($"[tour] action id={current.Id} n={index + 1} action={arrived} on_arrival=true"); run(arrived); }
        // Unless the arrival's action has moved the tour on meanwhile.
        if (metEarlier && ReferenceEquals(tour, current) && index == next && Read(step)) Advance();
    }

    private void Finish(ModeTour tour)
    {
        done = true;
        doneAt = time.GetUtcNow();
        log($"[tour] done id={tour.Id} ms={Ms(time.GetUtcNow() - startedAt)}");
        RaiseAll();
    }

    private void TickDone()
    {
        // After DoneShownFor, 30 seconds, the card goes even if nobody pressed Done.
        if (!cardGone && time.GetUtcNow() - doneAt >= DoneShownFor) { PutCardAway("timeout"); return; }
        // A tour that ends with its card goes once the page it pointed at is no longer showing.
        if (cardGone && tour is { EndsWhenCardGoes: true } && !doneTargetShowing()) End(ModeTourEndWhy.Finished);
    }

    // Once the finished card has been up long enough. A tour that ends with its card goes now;
    // the rest carry on underneath, out of the way.
    private void PutCardAway(string by)
    {
        cardGone = true;
        log($"[tour] card gone id={tour!.Id} after_done_ms={Ms(time.GetUtcNow() - doneAt)} by={by}");
        RaiseAll();
        // Tours without EndsWhenCardGoes stay running after the card goes, until something ends
        // them.
        if (tour is not { EndsWhenCardGoes: true } ending) return;
        // If the page it points at is still showing, ending now would take the line away with it -
        // so that one waits for the page to be left.
        if (!doneTargetShowing()) End(ModeTourEndWhy.Finished);
        else log("[tour] end held id=" + ending.Id + " until=page_left");
    }

    private static long Ms(TimeSpan span) => (long)span.TotalMilliseconds;

    // Something the app can say about what the step is waiting for - taken only while the step still waits for it.
    public void Reports(ModeTourEvent awaited, string line, ModeTourAction action = ModeTourAction.None, string? actionLabel = null)
    {
        ModeTourReaction response = new(line, action, actionLabel);
        // Taken only while the step awaits exactly this event; one equal to what is showing raises
        // nothing.
        if (Awaits != awaited || reaction == response) return;
        reaction = response;
        RaiseAll();
    }

    private void Handled(ModeTourReaction? response)
    {
        reaction = response;
        nudge = null;
        // Restarting the silence clock here makes every nudge count from the latest reaction or
        // arrival.
        quietSince = time.GetUtcNow();
    }

    private static readonly IReadOnlySet<ModeTourEvent> SetsUp = new HashSet<ModeTourEvent> { ModeTourEvent.DictationKeyOn, ModeTourEvent.WorkOfflineOn, ModeTourEvent.CallStarted, ModeTourEvent.CodingStarted, ModeTourEvent.RecordingStarted, ModeTourEvent.BoothModelReady };
    private static readonly IReadOnlySet<ModeTourEvent> Drops = new HashSet<ModeTourEvent> { ModeTourEvent.CallDropped, ModeTourEvent.CodingDropped, ModeTourEvent.RecordingDropped };
    private static readonly IReadOnlyList<ModeTourChoice> NoChoices = [];

    /// <summary>How long the end card stays on screen once the last step is done - long enough to read, short enough not to linger.</summary>
    public static readonly TimeSpan DoneShownFor = TimeSpan.FromSeconds(30);

    /// <summary>How long the button is ignored after the next step appears, so the press that put it there cannot also dismiss it.</summary>
    public static readonly TimeSpan JustShownFor = TimeSpan.FromMilliseconds(500);
}

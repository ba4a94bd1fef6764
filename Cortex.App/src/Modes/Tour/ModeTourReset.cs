using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline.Coding;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// Puts the box back the way it met us, at every place the walk is left: straight out on a quit, around through
/// <c>Modes</c> on a back, down the <c>Offline</c> branch into the studio. Opening Notepad and turning work offline are the
/// visitor's own and not ours, so the dictation, the window, the arcade, the meeting, the player and the copied text are; the
/// launch switches are read back the way <see cref="ModeTourSwitches"/> wrote them. Every step is caught and logged under
/// <c>[tour]</c> inside, so a second machine already gone, an overlay on the way out or a changed clipboard stops that one
/// step without stopping the walk.
///
/// Opening Notepad yields before it waits on anything: the end of a walk runs while the tour owns a full-screen window and
/// a topmost overlay, and an <c>await</c> before anything is made to yield first lands back inside that window's own message
/// pump, so work started with it would run under the window it is taking down.
/// </summary>
public sealed class ModeTourReset<TWindow> where TWindow : class
{
    private readonly IModeTourDesk<TWindow> desk;
    private readonly IKeyValueStore settings;
    private readonly Action<string> log;
    /// <summary>
    /// Bumped by Began and by every end, so an open of Notepad that started under an earlier walk
    /// can tell it no longer belongs to the walk now running.
    /// </summary>
    private int run;
    private bool staged;
    private bool dictates = true;
    /// <summary>
    /// Each end chains its reset behind this one, so two resets never put the box back at the same
    /// time.
    /// </summary>
    private Task chain = Task.CompletedTask;
    /// <summary>
    /// The Notepad open still in flight. An end takes it, so a window that comes up after the walk
    /// ended is still closed by the reset.
    /// </summary>
    private Task<TWindow?>? opening;

    /// <param name="desk">The machine being reset; a fake one in the tests.</param>
    /// <param name="settings">The store <see cref="ModeTourSwitches"/> wrote, so a dead machine still gets put back.</param>
    /// <param name="log">The same sink the tour logs to.</param>
    public ModeTourReset(IModeTourDesk<TWindow> desk, IKeyValueStore settings, Action<string> log)
    {
        this.desk = desk;
        this.settings = settings;
        this.log = log;
    }

    public TWindow? Window { get; private set; }

    /// <summary>
    /// The last reset the walk ran, so a quit that raced one out can still wait for it: a walk's <see cref="PreviewClosed.Kept"/>
    /// hands the box back without putting it away and the work finishes off the window's thread, where an exiting process would
    /// otherwise take it down midway.
    /// </summary>
    public Task Settled => chain;

    /// <param name="stage">
    /// The walk stages its own challenge and owns its message box; <see langword="false"/> when a developer has picked a
    /// real one (<c>Cortex.Tour.Challenge=1</c> for the study) and <see cref="Ended"/> must not blank it on the way out.
    /// </param>
    /// <param name="dictation">
    /// Whether the walk stopped the dictation microphone, and so whether reaching the end stops it again.
    /// </param>
    public void Began(bool stage = false, bool dictation = true)
    {
        run++;
        staged = stage;
        dictates = dictation;

        if (stage)
            ClearStage( "tour-start");
    }

    /// <summary>
    /// Turns a local switch the machine already had off to the way the walk needs it, writing down first that it was the
    /// visitor's. A switch that already has a record keeps it, so what the file holds is always the way the visitor had it
    /// before the walk first turned it.
    /// </summary>
    public void Turn(ModeTourSwitch which, bool on)
    {
        string name = ModeTourSwitches.Name(which);
        string to = on ? "on" : "off";

        // Already where the walk wants it: no record is written, so the reset will not turn a
        // switch the walk never moved.
        if (desk.IsOn(which) == on)
        {
            log($"[tour] switch name={name} to={to} outcome=already");
            return;
        }

        IReadOnlyList<ModeTourFlip> flips = ModeTourSwitches.Read(settings);
        // Only the first turn is recorded. Was is the opposite of the target, so the record holds
        // the state before the walk ever touched the switch.
        if (flips.All(flip => flip.Switch != which))
            ModeTourSwitches.Write(settings, [.. flips, new ModeTourFlip(which, !on)]);

        desk.Set(which, on);
        log($"[tour] switch name={name} to={to} outcome=turned");
    }

    /// <summary>
    /// Takes a walked-over switch's record out where anyone but the walk changes it: afterwards the flip the file holds
    /// is not the one the walk wrote there, so putting it back would turn off what the visitor turned on.
    /// </summary>
    public void Watch()
    {
        IReadOnlyList<ModeTourFlip> flips = ModeTourSwitches.Read(settings);
        // A switch that stands at its recorded Was has been turned back by someone other than the
        // walk.
        List<ModeTourFlip> theirs = flips.Where(flip => desk.IsOn(flip.Switch) == flip.Was).ToList();
        if (theirs.Count == 0)
            return;

        ModeTourSwitches.Write(settings, flips.Except(theirs).ToList());
        foreach (ModeTourFlip flip in theirs)
            log("[tour] switch name=" + ModeTourSwitches.Name(flip.Switch) + " outcome=theirs");
    }

    /// <summary>
    /// The visitor's own choice ended the walk on one thing the walk turned on, so the walk gives it back and this is
    /// what that reads like afterwards: put the switch down the way <see cref="Watch"/> puts down the one the visitor
    /// changes, so its record matches where it now stands and the reverse walk does not switch off something that was
    /// left on.
    /// </summary>
    public void Keep(ModeTourSwitch which)
    {
        IReadOnlyList<ModeTourFlip> flips = ModeTourSwitches.Read(settings);
        if (flips.All(flip => flip.Switch != which))
            return;

        ModeTourSwitches.Write(settings, flips.Where(flip => flip.Switch != which).ToList());
        log("[tour] switch name=" + ModeTourSwitches.Name(which) + " outcome=theirs");
    }

    /// <summary>
    /// Reports the switches a walk left turned when a fresh launch begins: the nearest a crashed copy gets to the putting
    /// back it never started. The file is read before the launch pass records its own turns, so what comes out is the
    /// strays, in the order the walk wrote them down.
    /// </summary>
    public void RecoverSwitches()
    {
        IReadOnlyList<ModeTourFlip> flips = ModeTourSwitches.Read(settings);
        if (flips.Count == 0)
        {
            // A key that reads as no flips is removed, so the next launch does not find it again.
            if (settings.GetString("tour.switches") is not null)
                settings.Remove("tour.switches");
            return;
        }

        // Logged as name:outcome pairs joined by commas.
        log("[tour] launch switches=" + PutBackSwitches());
    }

    /// <summary>
    /// Opens Notepad once the end already running has let the box go, and reports whether the visitor now has a real
    /// window to leave Cortex on. A walk ended before the window came up reads as ended and keeps no window.
    /// </summary>
    /// <remarks>
    /// Ordering behind <see cref="Settled"/> is what this is for: the open yields first, then waits for whatever is left
    /// over from the walk to settle, and only then asks the desk for Notepad.
    /// </remarks>
    public async Task<ModeTourOpen> OpenNotepadAsync()
    {
        int mine = run;
        // Passes the chain as it stands now, so the open waits for every reset already queued and
        // for none started later.
        Task<TWindow?> after = OpenAfterAsync(mine, chain);
        opening = after;
        TWindow? window = await after;

        // A walk that ended or restarted while the window was opening has taken this open away.
        // The reset closes that window, so it is not kept here even when it came up.
        if (mine != run)
            return ModeTourOpen.Ended;

        if (window is null)
            return ModeTourOpen.Failed;

        Window = window;
        return ModeTourOpen.Opened;
    }

    /// <summary>
    /// Ends the walk and waits until the box is put back. <paramref name="movedOn"/> means the visitor's own click left
    /// the walk for Modes, which the walk turned on only to open it: that switch is given back here, before the walk
    /// puts its flips back, so it is left the way the visitor now has it.
    /// </summary>
    public Task<ModeTourResetResult?> Ended(
        ModeTourEndWhy why,
        string? copied,
        bool openModes = true,
        bool movedOn = false)
    {
        // This has to come before PutBackSwitches below, or the reverse walk would switch offline
        // work back off.
        if (movedOn)
            Keep(ModeTourSwitch.WorkOffline);

        (TWindow? window, Task<TWindow?>? pending) = Take();
        // These steps run at once on the caller's thread. Only the rest waits behind the chain.
        string dictation = StopDictation();
        string switches = PutBackSwitches();
        // Read before TakeStage clears the flag. Only a walk that staged its own challenge closes
        // the arcade.
        bool stageOwned = staged;
        string stage = TakeStage();

        Task<ModeTourResetResult?> after = ResetAsync(
            chain, why, dictation, switches, stage, stageOwned, window, pending, copied, openModes, !movedOn);
        chain = after;
        return after;
    }

    /// <summary>
    /// Puts the box back before the process falls, waiting no longer than <paramref name="within"/> on the work getting
    /// onto its feet away from the UI thread.
    /// </summary>
    public ModeTourResetResult? Quit(string? copied, TimeSpan within)
    {
        (TWindow? window, Task<TWindow?>? pending) = Take();
        string dictation = StopDictation();
        string switches = PutBackSwitches();
        string stage = TakeStage();
        // Runs off the UI thread, so the steps that need that thread report skipped and Modes is
        // not reopened.
        Task<ModeTourResetResult?> work = Task.Run(() => PutRightAsync(
            ModeTourEndWhy.Quit, dictation, switches, stage, false, window, copied, false, false,
            clearsConversation: false));

        try
        {
            // If the work faulted, Wait throws an AggregateException. That falls through to the
            // unfinished log, the same as a timeout.
            if (work.Wait(within))
                return work.Result;
        }
        catch (AggregateException)
        {
            // The quit does not wait on a second attempt; the unfinished reset is logged below.
        }

        // The budget is logged in whole milliseconds; a 1.5 s limit reads ms=1500.
        log($"[tour] reset why={ModeTourEndWhy.Quit} switches={switches} outcome=unfinished ms={(long)within.TotalMilliseconds}");
        return null;
    }

    /// <summary>
    /// Takes the window and what there is to close over out of the walk, so nothing the reset needs is the tour's any longer.
    /// </summary>
    private (TWindow? window, Task<TWindow?>? pending) Take()
    {
        run++;
        (TWindow? window, Task<TWindow?>? pending) taken = (Window, opening);
        Window = null;
        opening = null;
        return taken;
    }

    private async Task<TWindow?> OpenAfterAsync(int mine, Task before)
    {
        await Task.Yield();
        await before;

        // Checked again after the wait, because an end can land while the earlier reset is still
        // running.
        if (mine != run)
            return null;

        try
        {
            return await desk.OpenNotepadAsync();
        }
        catch (Exception ex)
        {
            log("[tour] notepad open failed error=" + ex.GetType().Name);
            return null;
        }
    }

    private async Task<ModeTourResetResult?> ResetAsync(
        Task before,
        ModeTourEndWhy why,
        string dictation,
        string switches,
        string stage,
        bool closesArcade,
        TWindow? window,
        Task<TWindow?>? open,
        string? copied,
        bool openModes,
        bool clearsConversation)
    {
        // Waits for the earlier reset first, then for any pending open, so a late window is closed
        // here. The window already held wins over the opened one.
        await before;
        TWindow? opened = open is null ? null : await open;
        return await PutRightAsync(why, dictation, switches, stage, closesArcade, window ?? opened, copied, openModes, true, clearsConversation);
    }

    private async Task<ModeTourResetResult?> PutRightAsync(
        ModeTourEndWhy why,
        string dictation,
        string switches,
        string stage,
        bool closesArcade,
        TWindow? window,
        string? copied,
        bool openModes,
        bool onUiThread,
        bool clearsConversation)
    {
        // Off the UI thread this step is skipped. On it, the conversation is cleared only when the
        // end asked for that.
        string conversation = !onUiThread ? "skipped" : clearsConversation ? await ClearConversationAsync() : "kept";
        string meeting = onUiThread ? await StopMeetingAsync() : "skipped";

        string player = Outcome("player", desk.ClosePlayer);
        string notepad = window is null ? "none" : await CloseNotepadAsync(window);

        // Nothing was copied during the walk, so the clipboard is not read at all.
        string clipboard = copied is null ? "none" : await ClearClipboardAsync(copied);

        string arrangement = !onUiThread ? "skipped" : closesArcade ? CloseArcade() : "none";
        string booth = onUiThread ? Outcome("booth", desk.CloseBooth) : "skipped";
        string layout = onUiThread ? PutWindowBack() : "skipped";
        string modes = openModes ? Attempt("modes", desk.OpenModes) : "skipped";

        ModeTourResetResult result = new(
            why, dictation, switches, stage, conversation, meeting, player, notepad, clipboard, arrangement, layout, modes)
        {Booth = booth};

        log("[tour] reset " + result);
        return result;
    }

    /// <summary>
    /// Turns the walk's own switches back the way it found them. Every switch is tried on its own, so a failing one
    /// stops only itself; what could not be put back stays on record for the next launch rather than being forgotten.
    /// </summary>
    private string PutBackSwitches()
    {
        IReadOnlyList<ModeTourFlip> flips = ModeTourSwitches.Read(settings);
        if (flips.Count == 0)
            return "none";

        List<ModeTourFlip> left = [];
        // Last turned first, so a switch still there reads as it was before it was ever turned.
        List<string> outcomes = flips
            .Reverse()
            .Select(flip => ModeTourSwitches.Name(flip.Switch) + ":" + PutBack(flip, left))
            .ToList();

        try
        {
            // Writes only the failures. When every switch went back, this empties the record. If
            // the write itself throws, the old record stays, and the next launch finds those
            // switches already back and reports them as kept.
            ModeTourSwitches.Write(settings, left);
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=switches error=" + ex.GetType().Name);
        }

        return string.Join(',', outcomes);
    }

    private string PutBack(ModeTourFlip flip, List<ModeTourFlip> left)
    {
        try
        {
            // Already at its old state, so no Set is made.
            if (desk.IsOn(flip.Switch) == flip.Was)
                return "kept";

            desk.Set(flip.Switch, flip.Was);
            return "restored";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=switch name=" + ModeTourSwitches.Name(flip.Switch) + " error=" + ex.GetType().Name);
            // Kept on record so RecoverSwitches tries again at the next launch.
            left.Add(flip);
            return "failed";
        }
    }

    /// <summary>
    /// Takes the dictation microphone back down, but only where this walk is what put it up: a visitor who switched it on
    /// themselves is leaving the walk already listening, and the walk does not switch that off.
    /// </summary>
    private string StopDictation() => dictates ? Attempt("dictation", desk.StopDictation) : "none";

    /// <summary>
    /// Empties the stage where this walk is the thing that filled it, so the studio underneath opens blank; a stage a
    /// developer is watching against their own challenge is left exactly as it was.
    /// </summary>
    private string TakeStage()
    {
        if (!staged)
            return "none";

        // Cleared before the stage is emptied, so a second end does not blank it again.
        staged = false;
        return ClearStage("tour-end");
    }

    private string ClearStage(string why)
    {
        try
        {
            log($"[coding] stage=blank why={why} archived={desk.ClearStage()}");
            return "blank";
        }
        catch (Exception ex)
        {
            log("[coding] stage outcome=failed why=" + why + " error=" + ex.GetType().Name);
            return "failed";
        }
    }

    private async Task<string> StopMeetingAsync()
    {
        try
        {
            bool? cleared = await desk.StopMeetingAsync();
            // Null means there was no meeting to stop.
            return cleared is null ? "none" : cleared.Value ? "removed" : "failed";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=meeting error=" + ex.GetType().Name);
            return "failed";
        }
    }

    /// <summary>
    /// Empties the conversation the walk put words into, reporting whether anything was cleared.
    /// </summary>
    private async Task<string> ClearConversationAsync()
    {
        try
        {
            return await desk.ClearConversationAsync() ? "cleared" : "kept";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=conversation error=" + ex.GetType().Name);
            return "failed";
        }
    }

    private string Outcome(string step, Func<bool?> act)
    {
        try
        {
            bool? closed = act();
            return closed is null ? "none" : closed.Value ? "closed" : "failed";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=" + step + " error=" + ex.GetType().Name);
            return "failed";
        }
    }

    private string CloseArcade()
    {
        try
        {
            return desk.CloseArcade() switch
            {
                PreviewClosed.Closed => "closed",
                PreviewClosed.Kept => "kept",
                _ => "none",
            };
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=arcade error=" + ex.GetType().Name);
            return "failed";
        }
    }

    private string PutWindowBack()
    {
        try
        {
            bool? restored = desk.PutWindowBack();
            return restored is null ? "none" : restored.Value ? "restored" : "kept";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=layout error=" + ex.GetType().Name);
            return "failed";
        }
    }

    private async Task<string> CloseNotepadAsync(TWindow window)
    {
        try
        {
            return await desk.CloseNotepadAsync(window) ? "closed" : "failed";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=notepad error=" + ex.GetType().Name);
            return "failed";
        }
    }

    /// <summary>
    /// Empties the clipboard, but only where it still holds the words the walk put there and has not changed since it
    /// was read; anything else on it is the visitor's own and is left alone.
    /// </summary>
    private async Task<string> ClearClipboardAsync(string copied)
    {
        try
        {
            ModeTourClipboard read = await desk.ReadClipboardAsync();
            if (!ModeTourDictation.StillHolds(read.Text, copied))
                return "kept";

            // The sequence read above is passed on, so a clipboard changed since the read is left
            // alone and reported as changed.
            return await desk.ClearClipboardAsync(read.Sequence) ? "cleared" : "changed";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=clipboard error=" + ex.GetType().Name);
            return "failed";
        }
    }

    private string Attempt(string step, Action act)
    {
        try
        {
            act();
            return "ok";
        }
        catch (Exception ex)
        {
            log("[tour] reset step failed step=" + step + " error=" + ex.GetType().Name);
            return "failed";
        }
    }
}

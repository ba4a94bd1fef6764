/*
 * Runs the booth while it is an event: opens the window, readies the model, keeps one booth
 * conversation alive, follows visitors, retries failed parts, restarts the speech server and feeds
 * the staff panel. Slow work goes through offUi, and its results are mostly handed back through
 * ui. There they are checked against IsOn and, by reference, against the current window or call,
 * so answers from a replaced one are dropped. Each part reports failure or recovery to supervisor.
 * The once-a-second Tick asks supervisor which parts are due and passes them to Retry, and until
 * the booth is ready Tick also runs WarmUp.
 */
namespace Cortex.App.Composition;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.PhotoBooth;


public sealed partial class PhotoBoothEventMode
{
    // ----- The window --------------------------------------------

    /// <summary>Builds the window behind the event screen and wires up its events.</summary>
    private void OpenWindow()
    {
        // Each open resets warm-up: ready goes false, and a zero stamp means that step has not
        // happened yet. The camera fps baseline restarts at zero frames from now, and the saved
        // warm-up times are loaded for the progress display.
        var opened = this.window = this.NewWindow!();
        this.ready = false;
        this.warmingSince = this.time.GetTimestamp();
        this.cameraAt = this.modelAt = this.callAt = this.warmAgainAt = 0;
        this.camera = (0, this.warmingSince);
        this.times = this.host.LoadWarmupTimes();
        // Handlers capture opened rather than reading this.window, so events from a window that
        // has since been replaced can be recognised by reference.
        opened.CameraChanged += state => this.ui(() => this.Camera(opened, state));
        opened.ListeningChanged += () => this.ui(this.FollowMic);
        // Photos and shares are counted straight into health, without going through ui.
        opened.Taken += _ => this.health.Photo();
        opened.SharedToWall += this.health.Share;
        opened.StaffActed += action => this.ui(() => this.Staff(action));
        opened.RetryAsked += () => this.ui(() => { if (this.IsOn && ReferenceEquals(this.window, opened)) this.Restart("try_again"); });
        // CloseWindow clears this.window before closing, so any close event arriving after that
        // fails this check. Only a close of the current window leads to Restart.
        opened.ClosedByPerson += () => this.ui(() =>
        {
            if (!(this.IsOn && ReferenceEquals(this.window, opened)))
                return;
            this.log("[photo-booth] event window closed; opening it again");
            this.Restart("window_closed");
        });
        // OpenAsync is not awaited, so Laid listeners get the window while it is still opening.
        this.OpenAsync(opened);
        this.Laid?.Invoke(opened);
    }
    private async Task OpenAsync(IPhotoBoothWindow opened)
    {
        try
        {
            // The state the open settles on goes through Camera, the same as any later
            // CameraChanged event.
            var state = await opened.OpenAsync();
            this.ui(() => this.Camera(opened, state));
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            this.log("[photo-booth] event window failed error=" + e.GetType().Name);
            // An open that throws marks Display failed, and the tick's retries then go through
            // RetryCameraAsync.
            this.ui(() => this.supervisor.Failed(PhotoBoothPart.Display, "open_failed"));
        }
    }
    private void CloseWindow()
    {
        if (this.window is not { } open)
            return;
        // Clearing the field first makes every handler that compares against this.window treat
        // this window as stale.
        this.window = null;
        open.Close();
    }
    private void Camera(IPhotoBoothWindow from, PhotoBoothCameraState state)
    {
        // Ready recovers Display, and Opening and Warming are left alone as in-between states. Any
        // other state fails Display with its lower-cased name, but only while Display is not
        // already down, so a repeated bad state adds no new failures.
        if (!this.IsOn || !ReferenceEquals(this.window, from))
            return;
        if (state == PhotoBoothCameraState.Ready) this.supervisor.Recovered(PhotoBoothPart.Display);
        else if (state is not (PhotoBoothCameraState.Opening or PhotoBoothCameraState.Warming)
            && !this.supervisor.IsDown(PhotoBoothPart.Display))
            this.supervisor.Failed(PhotoBoothPart.Display, state.ToString().ToLowerInvariant());
    }

    // ----- The model ---------------------------------------------

    /// <summary>Gets the model ready for this event, once at a time. A model that is not on this PC and cannot be downloaded is reported instead.</summary>
    private void ReadyModel()
    {
        // readying stops a second load from overlapping a running one. running captures the
        // event's token, so stopping the event cancels the load.
        if (this.readying || this.life is not { } running)
            return;
        // Footing combines "downloaded" with "online". CantBeginHere fails Model at once without
        // attempting a load.
        var footing = PhotoBoothEvent.Footing(this.host.ModelDownloaded, this.Online());
        if (footing == PhotoBoothEventFooting.CantBeginHere)
        {
            this.supervisor.Failed(PhotoBoothPart.Model, "not_downloaded");
            return;
        }
        // This is set before the load starts and cleared only on the UI thread once it ends. Until
        // then Retry returns early here, and Tick will not report the model as stopped.
        this.readying = true;
        this.host.ResetModelServer();
        this.offUi(async () =>
        {
            bool ready;
            // Any exception, including cancellation, counts as not ready.
            try { ready = await this.host.ReadyModelAsync(running.Token).ConfigureAwait(false); }
            catch (Exception e) when (e is not OutOfMemoryException) { ready = false; }
            this.ui(() =>
            {
                // Cleared before the IsOn check, so a later event can ready the model again even
                // if this one stopped meanwhile.
                this.readying = false;
                if (!this.IsOn)
                    return;
                if (!ready)
                {
                    // The footing taken before the load picks the reason: NeedsDownload means the
                    // download step failed, otherwise the load did.
                    this.supervisor.Failed(PhotoBoothPart.Model, footing == PhotoBoothEventFooting.NeedsDownload
                        ? "download_failed" : "load_failed");
                    return;
                }
                // ??= keeps a single hold across repeated readies, and Stop disposes it. Tick
                // treats a non-null hold as "was loaded once", so an unload afterwards is reported
                // as stopped.
                this.modelHold ??= this.host.HoldModel();
            });
        });
    }

    // ----- The booth conversation --------------------------------

    /// <summary>Starts a conversation of its own for the booth. Only when its window is open and there is not one already.</summary>
    private void StartCall()
    {
        var window = this.window;
        // The four guards are these: a window to talk through, no current call, a running event
        // and no speech-server restart. RestartSpeechServerAsync calls StartCall itself when it
        // finishes.
        if (window is null || this.call is not null || this.life is null || this.restart.Running)
            return;
        // The callbacks supply the photo-saving check from free disk space, overheard and
        // turn-timing reports, and voice failures. A voice failure is reported only while Voice is
        // not already down, using the first word of its reason.
        this.call = this.host.NewCall(window, new(
            () => PhotoBoothEvent.SavesPhotos(this.host.FreeDiskBytes()),
            () => this.ui(() => this.visitors.Overheard()),
            (firstAudio, underruns) => this.health.Turn(firstAudio, underruns),
            why => this.ui(() => { if (this.IsOn && !this.supervisor.IsDown(PhotoBoothPart.Voice)) this.supervisor.Failed(PhotoBoothPart.Voice, Word(why)); }))
        {
            Judged = this.health.Judge,
        });
        // made pins this call; handlers compare it with this.call so events from a call that was
        // hung up are ignored.
        var made = this.call;
        made.Heard += line =>
        {
            // Lines flagged Revises are not passed to the visitor tracker.
            if (!line.Revises)
                this.ui(() => this.visitors.Heard(line.Typed));
        };
        made.Changed += () => this.ui(() => { if (ReferenceEquals(this.call, made)) this.visitors.Speaking(made.Speaking); });
        made.Leaving += () => this.ui(() => this.visitors.Leaving());
        made.Left += () => this.ui(() => { if (ReferenceEquals(this.call, made)) this.visitors.Left(); });
        // Only a dropped end counts as a lost call; an ordinary end is left alone.
        made.Ended += dropped => this.ui(() => { if (dropped && ReferenceEquals(this.call, made)) this.CallLost("dropped"); });
        // Audio loss hangs up and fails Listening with "audio_" plus the first word, so "Device
        // unplugged" becomes "audio_device".
        made.AudioLost += why => this.ui(() =>
        {
            if (!ReferenceEquals(this.call, made))
                return;
            this.HangUp("audio_lost");
            this.supervisor.Failed(PhotoBoothPart.Listening, "audio_" + Word(why));
        });
        // callAt is the base that WarmUp adds the conversation's own reported times to.
        this.callAt = this.time.GetTimestamp();
        // The flag passed is true only once the booth is ready and a visitor is not Idle.
        this.host.ShowCall(made, this.ready && this.visitors.State != PhotoBoothVisit.Idle);
        this.StartCallAsync(made);
    }
    private async Task StartCallAsync(IPhotoBoothEventCall made)
    {
        // If listening starts, Listening and SpeechServer recover and the mic state is applied. If
        // it throws, CallLost runs, but only while this is still the current call: an IOException
        // gives "unreachable", anything else its type name.
        try { await made.ListenAsync(); }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            this.ui(() =>
            {
                if (this.call == made)
                    this.CallLost(e is System.IO.IOException ? "unreachable" : e.GetType().Name);
            });
            return;
        }
        this.ui(() =>
        {
            if (this.call != made)
                return;
            this.supervisor.Recovered(PhotoBoothPart.Listening);
            this.supervisor.Recovered(PhotoBoothPart.SpeechServer);
            this.FollowMic();
        });
    }
    private void CallLost(string why)
    {
        // Hanging up first leaves this.call null, so the next Listening retry from Tick goes to
        // StartCall and builds a new call.
        this.HangUp(why);
        this.supervisor.Failed(PhotoBoothPart.Listening, why);
        // A lost conversation may mean the speech server is gone, so it is checked too.
        this.CheckSpeechServerAsync();
    }
    private void HangUp(string why)
    {
        var going = this.call;
        if (going is null)
            return;
        // this.call is cleared before disposal so the old call's handlers fail their reference
        // checks. Disposal runs off the UI thread, and its errors are only logged.
        this.call = null;
        this.host.DetachChat();
        this.log("[photo-booth] event call ended why=" + why);
        this.offUi(async () =>
        {
            try { await going.DisposeAsync().ConfigureAwait(false); }
            catch (Exception e) when (e is not OutOfMemoryException)
            {
                this.log("[photo-booth] event hang up failed error=" + e.GetType().Name);
            }
        });
    }

    /// <summary>Does the speech server answer? With <c>voice</c> it must also be able to speak.</summary>
    private async Task<bool> SpeechServerAnswersAsync(bool voice = false)
    {
        try
        {
            var (answers, speaks) = await this.host.CheckSpeechServerAsync().ConfigureAwait(false);
            // With voice, answering is not enough: the server must also report that it speaks. Any
            // exception counts as not answering.
            return answers && (!voice || speaks);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            return false;
        }
    }
    private async Task CheckSpeechServerAsync(bool voice = false)
    {
        var answers = await this.SpeechServerAnswersAsync(voice);
        this.ui(() =>
        {
            // Results that land during a restart are dropped, because the restart reports
            // SpeechServer itself when it finishes.
            if (!this.IsOn || this.restart.Running)
                return;
            // Only the voice check can recover Voice; a failed check here fails SpeechServer
            // alone, never Voice.
            if (answers)
            {
                this.supervisor.Recovered(PhotoBoothPart.SpeechServer);
                if (voice)
                    this.supervisor.Recovered(PhotoBoothPart.Voice);
            }
            else
                this.supervisor.Failed(PhotoBoothPart.SpeechServer, "unreachable");
        });
    }

    // ----- The tick ----------------------------------------------

    private void Tick()
    {
        // Runs on the UI thread from the ticker. It does nothing without an event and an open
        // window.
        if (!this.IsOn || this.window is not { } open)
            return;
        if (!this.ready)
            this.WarmUp(open);
        // While Model is down, it recovers as soon as the host reports it loaded. While it is up,
        // a held model that is neither loaded, starting nor being readied is failed as stopped.
        if (this.supervisor.IsDown(PhotoBoothPart.Model))
        {
            if (this.host.ModelLoaded)
                this.supervisor.Recovered(PhotoBoothPart.Model);
        }
        else if (this.modelHold is not null && !this.readying && !this.host.ModelLoaded && !this.host.ModelStarting)
            this.supervisor.Failed(PhotoBoothPart.Model, "stopped");
        // Nothing is retried while the speech server is being restarted.
        if (!this.restart.Running)
            foreach (var part in this.supervisor.Due())
                this.Retry(part);
        // With no call, both flags passed to the tracker are false.
        this.visitors.Tick(this.call?.IdlePaused ?? false, this.call?.Talking ?? false);
        // A running restart is always shown; before ready no trouble is shown, since the warm-up
        // screen carries its own notes.
        open.Trouble(this.restart.Running ? PhotoBoothTrouble.SpeechServer : this.ready ? this.supervisor.Trouble : PhotoBoothTrouble.None);
        if (this.ready)
        {
            // Restarts are considered only once ready. The inputs are whether a restart script
            // exists, the attract time, whether memory is bloated and how many SpeechServer
            // attempts there have been.
            var reason = this.restart.Due(this.host.RestartScript is not null, this.visitors.AttractFor, this.speechServer.Bloated, this.supervisor.Attempts(PhotoBoothPart.SpeechServer));
            if (reason is not null)
                this.RestartSpeechServerAsync(reason, this.host.RestartScript!);
        }
        if (this.staffOpen)
            this.RefreshStaff();
        var now = this.time.GetUtcNow();
        // Start sets nextSpeechServer to now, so the first tick reads memory at once and later
        // ticks read it every SpeechServerEvery.
        if (now >= this.nextSpeechServer)
        {
            this.nextSpeechServer = now + SpeechServerEvery;
            this.ReadSpeechServer();
        }
        if (now < this.nextHealth)
            return;
        // Values are captured on the UI thread; only host.Stats and the logging run off it.
        this.nextHealth = now + PhotoBoothHealth.Every;
        var recoveries = this.supervisor.Recoveries;
        var line = this.health;
        // Each CameraFps call moves its baseline, so this figure covers the span since the
        // previous health line, or since the window opened.
        var fps = this.CameraFps(open);
        this.offUi(() =>
        {
            this.log(line.Line(recoveries, this.host.Stats() with { CameraFps = fps }));
            return Task.CompletedTask;
        });
    }

    /// <summary>How many camera frames the window was handed per second since the last reading.</summary>
    private double? CameraFps(IPhotoBoothWindow open)
    {
        var now = this.time.GetTimestamp();
        var frames = open.CameraFrames;
        // Example: a baseline of 100 frames and a reading of 400 frames 10 s later give (400 -
        // 100) / 10 = 30 fps.
        var seconds = this.time.GetElapsedTime(this.camera.FromAt, now).TotalSeconds;
        // No time has passed, or the count went backwards because the camera was reopened: there is no number.
        var fps = seconds > 0 && frames >= this.camera.Total ? (frames - this.camera.Total) / seconds : (double?)null;
        this.camera = (frames, now);
        return fps;
    }

    /// <summary>Reads how much memory the speech server is holding.</summary>
    private void ReadSpeechServer()
    {
        this.offUi(() =>
        {
            // Written off the UI thread. The field is volatile so Tick and the staff panel see the
            // latest reading.
            this.speechServer = this.host.SpeechServerMemory();
            return Task.CompletedTask;
        });
    }

    private void Retry(PhotoBoothPart part)
    {
        // Each due part maps to one retry. Listening with a call still present is simply marked
        // recovered, and a loaded model likewise.
        switch (part)
        {
            case PhotoBoothPart.SpeechServer:
                this.CheckSpeechServerAsync();
                break;
            case PhotoBoothPart.Listening:
                if (this.call is null)
                    this.StartCall();
                else
                    this.supervisor.Recovered(PhotoBoothPart.Listening);
                break;
            case PhotoBoothPart.Model:
                if (this.host.ModelLoaded)
                    this.supervisor.Recovered(PhotoBoothPart.Model);
                else
                    this.ReadyModel();
                break;
            case PhotoBoothPart.Display:
                this.RetryCameraAsync();
                break;
            case PhotoBoothPart.Voice:
                this.CheckSpeechServerAsync(voice: true);
                break;
        }
    }
    private async Task RetryCameraAsync()
    {
        if (this.window is not { } open)
            return;
        // The result counts only if the window is still the same one. Unlike Camera, every state
        // other than Ready, including Opening and Warming, is reported as a failure here.
        var state = await open.RetryCameraAsync();
        this.ui(() =>
        {
            if (!ReferenceEquals(this.window, open))
                return;
            if (state == PhotoBoothCameraState.Ready)
                this.supervisor.Recovered(PhotoBoothPart.Display);
            else
                this.supervisor.Failed(PhotoBoothPart.Display, state.ToString().ToLowerInvariant());
        });
    }

    // ----- Restarting the speech server --------------------------

    /// <summary>Runs the restart command for this PC, waits for the speech server to answer again, and puts the conversation back.</summary>
    private async Task RestartSpeechServerAsync(string why, string script)
    {
        if (this.life is not { } running)
            return;
        // While the restart runs, Tick retries, StartCall and speech-server check results all hold
        // off.
        this.restart.Started(why);
        var started = this.time.GetTimestamp();
        this.log("[photo-booth] speech server restart started why=" + why);
        // The conversation is talking to a server that is about to go; it comes back afterwards.
        this.HangUp("speech_server_restart");
        // Failed is kept if the script never returns. Cancellation while polling leaves Ran, since
        // only the timeout or an error overwrites it.
        var outcome = PhotoBoothRestartOutcome.Failed;
        await this.offUi(async () =>
        {
            try
            {
                outcome = await this.host.RunRestartScriptAsync(script, running.Token).ConfigureAwait(false);
                if (outcome != PhotoBoothRestartOutcome.Ran)
                    return;
                // After the script runs, the server is polled every AnswerCheckEvery until it
                // answers. If it still has not answered by AnswerMost, the outcome is
                // DidNotAnswer.
                var until = this.time.GetUtcNow() + PhotoBoothSpeechServerRestart.AnswerMost;
                while (!await this.SpeechServerAnswersAsync().ConfigureAwait(false))
                {
                    if (this.time.GetUtcNow() >= until)
                    {
                        outcome = PhotoBoothRestartOutcome.DidNotAnswer;
                        break;
                    }
                    await Task.Delay(AnswerCheckEvery, this.time, running.Token).ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
                // The event ended under it.
            }
            catch (Exception e) when (e is not OutOfMemoryException)
            {
                this.log("[photo-booth] speech server restart failed error=" + e.GetType().Name);
                outcome = PhotoBoothRestartOutcome.Failed;
            }
        });
        this.ui(() =>
        {
            // Finished runs before the IsOn check, so the restart state ends even if the event
            // stopped meanwhile. It returns whether the restarts gave up.
            var gaveUp = this.restart.Finished(outcome);
            if (!this.IsOn)
                return;
            this.log(FormattableString.Invariant(
                $"[photo-booth] speech server restart why={why} ms={(long)this.time.GetElapsedTime(started).TotalMilliseconds} outcome={PhotoBoothSpeechServerRestart.Name(outcome)}"));
            if (gaveUp)
                this.log("[photo-booth] speech server restart gave up failures=3");
            if (outcome == PhotoBoothRestartOutcome.Ran)
            {
                // The old memory reading is discarded and the next one pushed a full period out,
                // so the fresh server is not measured at once.
                this.speechServer = PhotoBoothSpeechServerMemory.Unknown;
                this.nextSpeechServer = this.time.GetUtcNow() + SpeechServerEvery;
                this.supervisor.Recovered(PhotoBoothPart.SpeechServer);
            }
            else
                this.supervisor.Failed(PhotoBoothPart.SpeechServer, "restart_" + PhotoBoothSpeechServerRestart.Name(outcome));
            // The conversation hung up at the start is rebuilt here. StartCall returns early if
            // the event has ended, since life is then null.
            this.StartCall();
            if (this.staffOpen)
                this.RefreshStaff();
        });
    }

    /// <summary>Shows the warm-up progress and decides when the booth is ready: the model is loaded, the conversation is on and has warmed. Once ready it stops warming.</summary>
    private void WarmUp(IPhotoBoothWindow open)
    {
        var now = this.time.GetTimestamp();
        // The camera stamp is set the first time Ready is seen, and later ticks keep it.
        var came = open.Camera == PhotoBoothCameraState.Ready && this.cameraAt == 0;
        if (came)
            this.cameraAt = now;
        var prefilled = this.host.ModelLoaded;
        if (prefilled && this.modelAt == 0)
            this.modelAt = now;
        // With no call, warmth has everything unset and not Ready, so the booth cannot become
        // ready.
        var warmth = this.call?.Warmth ?? new(false, null, null, null, null, 0);
        // A failed prefill or voice warm-up is run again, at most every few seconds.
        if ((warmth.PrefillFailed || warmth.VoiceFailed) && (this.warmAgainAt == 0 || this.time.GetElapsedTime(this.warmAgainAt, now) >= WarmAgainEvery))
        {
            // A zero warmAgainAt lets the first failure retry at once; after that retries come at
            // most every WarmAgainEvery, 10 s.
            this.warmAgainAt = now;
            this.log("[photo-booth] event warm again prefill_failed=" + (warmth.PrefillFailed ? 1 : 0) + " voice_failed=" + (warmth.VoiceFailed ? 1 : 0));
            this.call?.WarmAgain();
        }
        // Total ms since the window opened, the clock every step is measured on.
        var ms = (long)this.time.GetElapsedTime(this.warmingSince, now).TotalMilliseconds;
        // Times reported by the conversation are counted from when it started.
        long? Both(long? cx, long? @in) => cx is { } op && @in is { } @or ? Math.Max(op, @or) : null;
        long? Since(long at) => at != 0 ? (long)this.time.GetElapsedTime(this.warmingSince, at).TotalMilliseconds : null;
        // Example: the call started 1200 ms into warm-up and reports its prefill at 800 ms, so
        // After gives 2000 ms.
        long? After(long? ms) => ms is not { } add || Since(this.callAt) is not { } base_ ? null : base_ + add;
        // Prefill counts only with the model loaded and no prefill failure. For a model at 3000 ms
        // and a call prefill at 2000 ms, it is 3000 ms.
        var prefillMs = prefilled && !warmth.PrefillFailed ? Both(Since(this.modelAt), After(warmth.PrefillMs)) : null;
        long? voiceReadyMs = warmth.VoiceFailed ? null : Both(After(warmth.AuraMs), After(warmth.OpenersMs));
        var lookMs = After(warmth.LookMs);
        // Ready needs a live call, a loaded model and the conversation's own warmth to be Ready.
        var warmed = this.call is { IsOn: true } && prefilled && warmth.Ready;
        // True when Model is down, the model is not on this PC and there is no internet, which
        // selects the "connect once" note below.
        var downloading = this.supervisor.IsDown(PhotoBoothPart.Model) && !this.host.ModelDownloaded && !this.Online();
        var download = this.host.ModelDownloaded ? null : this.host.Download;
        var noDownload = download is { Phase: PhotoBoothDownloadPhase.Failed } ? VisionSupportText.DidntDownload(download) : null;
        open.Warming(PhotoBoothWarmup.Of(ms, this.times,
            Since(this.cameraAt),
            prefillMs,
            lookMs,
            voiceReadyMs,
            warmed ? ms : null,
            this.supervisor.IsDown(PhotoBoothPart.Display) ? "didn't start, trying again" : null,
            download is not { Runs: true } && this.supervisor.IsDown(PhotoBoothPart.Model) && !downloading && noDownload is null ? "didn't start, trying again" : null,
            downloading ? "isn't on this PC yet. Connect to the internet once so it can download." : noDownload,
            null,
            warmth.VoiceFailed ? "didn't start, trying again" : null,
            download));
        if (!warmed)
            return;
        this.ready = true;
        // Steps that never got a time are saved as 0, and the total is the current ms.
        this.host.SaveWarmupTimes(new(Since(this.cameraAt) ?? 0, prefillMs ?? 0, lookMs ?? 0, voiceReadyMs ?? 0, ms));
        this.log(FormattableString.Invariant($"[photo-booth] event ready ms={ms} camera={open.Camera} preview={open.PreviewPath}"));
        open.Attract(true);
        open.Ready();
        this.FollowMic();
        // Captions are fixed after a 20 s delay. Both the delay and the work are tied to the
        // event's token, so stopping cancels them.
        var running = this.life;
        if (running is not null)
            this.offUi(() => this.host.FixCaptionsAsync(Task.Delay(TimeSpan.FromSeconds(20), this.time, running.Token), running.Token));
    }

    // ----- What the eye reported ---------------------------------

    private void OnStep(PhotoBoothVisitStep step)
    {
        if (this.window is not { } open)
            return;
        switch (step)
        {
            // A new visitor is counted, attract mode goes off and the call is asked to look now.
            case PhotoBoothVisitStep.Began:
                this.health.Visitor();
                open.Attract(false);
                this.call?.LookNow();
                this.log($"[photo-booth] visitor n={this.visitors.Visitors} began");
                break;
            case PhotoBoothVisitStep.Greet:
                this.call?.Greet();
                break;
            case PhotoBoothVisitStep.Nudge:
                this.log($"[photo-booth] visitor n={this.visitors.Visitors} nudge quiet_ms={(long)this.visitors.Quiet.TotalMilliseconds}");
                this.call?.Nudge();
                break;
            case PhotoBoothVisitStep.Gone:
                this.Goodbye("gone");
                break;
            case PhotoBoothVisitStep.TimeUp:
                this.Goodbye("times_up", "Time's up, let's give the next person a turn!");
                break;
            case PhotoBoothVisitStep.FaceLost:
                this.log($"[photo-booth] visitor n={this.visitors.Visitors} face gone");
                this.call?.FaceLost();
                break;
            case PhotoBoothVisitStep.FaceFar:
                this.log(FormattableString.Invariant($"[photo-booth] visitor not begun why=far_face widest_share={this.visitors.FarShare:F3}"));
                break;
            case PhotoBoothVisitStep.VisitorEnded:
                // An Overstayed end keeps attract mode off and is logged as new_face; any other
                // end is logged as goodbye and turns attract back on.
                var overStaying = this.visitors.Ended == PhotoBoothVisitEnd.Overstayed;
                this.call?.NewVisitor();
                this.host.ClearChat();
                open.NewVisitor();
                if (!overStaying)
                    open.Attract(true);
                // The person's mute belongs to the previous visitor; FollowMic then reapplies the
                // mic state for the fresh one.
                this.mutedByPerson = false;
                this.host.FreshScreen();
                this.FollowMic();
                this.log($"[photo-booth] visitor n={this.visitors.Visitors} ended why={(overStaying ? "new_face" : "goodbye")}");
                break;
        }
    }

    private PhotoBoothVisitors NewVisitors() => new(this.time, this.host.FaceGated);

    /// <summary>Says goodbye, then goes back to waiting for a new face.</summary>
    private void Goodbye(string why, string? line = null)
    {
        this.log($"[photo-booth] visitor n={this.visitors.Visitors} goodbye why={why}");
        // A live call speaks the farewell. Without one, the tracker is told Left directly, since
        // no call will raise it.
        if (this.call is { IsOn: true } call)
            call.Farewell(line);
        else
            this.visitors.Left();
    }

    // ----- The microphone ----------------------------------------

    /// <summary>Mutes the conversation while a visitor is there and the window is not listening or the person muted it.</summary>
    private void FollowMic()
    {
        if (this.call is not { } call || this.window is not { } open)
            return;
        // With no visitor (Idle) the call is never muted; otherwise it mutes when the window is
        // not listening or the person muted it.
        call.Mute(this.visitors.State != PhotoBoothVisit.Idle && (!open.Listening || this.mutedByPerson));
    }

    // ----- Looking for faces -------------------------------------

    /// <summary>Looks for faces in the camera picture. While a visitor is there it looks only every other time.</summary>
    private void Look()
    {
        // looking stops a second face search from starting while one is in flight.
        if (!this.IsOn || !this.ready || this.looking || this.window is not { } open)
            return;
        // With a visitor present, odd counts are skipped, so at LookEvery of 500 ms a search runs
        // about once a second.
        if (this.visitors.State != PhotoBoothVisit.Idle && ++this.looks % 2 == 1)
            return;
        // Off the UI thread because finding the face takes a while.
        this.looking = true;
        this.offUi(async () =>
        {
            PhotoBoothFaces? seen;
            try { seen = await open.FacesAsync().ConfigureAwait(false); }
            catch (Exception e) when (e is not OutOfMemoryException)
            {
                this.log("[photo-booth] presence check failed error=" + e.GetType().Name);
                seen = null;
            }
            this.ui(() =>
            {
                // looking is cleared before the checks so a stopped or replaced window cannot
                // leave it stuck on.
                this.looking = false;
                if (!this.IsOn || !ReferenceEquals(this.window, open))
                    return;
                // The tracker is updated first, so the call gets its InFrame answer from this same
                // result.
                this.visitors.Face(seen);
                this.call?.Present(this.visitors.InFrame);
                this.call?.Seen(seen);
            });
        });
    }

    /// <summary>The staff panel's buttons.</summary>
    private void Staff(PhotoBoothStaffAction action)
    {
        if (!this.IsOn)
            return;
        this.log("[photo-booth] staff action=" + action.ToString().ToLowerInvariant());
        switch (action)
        {
            case PhotoBoothStaffAction.Close:
                this.Stop("staff");
                break;
            case PhotoBoothStaffAction.Restart:
                this.staffOpen = false;
                // The panel is marked closed because the restart opens a new window that has no
                // panel shown.
                this.Restart("staff");
                break;
            case PhotoBoothStaffAction.ClearWall:
                this.offUi(() =>
                {
                    // The wall is cleared off the UI thread, and the panel is refreshed back on
                    // it.
                    var (removed, kept) = this.host.ClearWall();
                    this.log(FormattableString.Invariant($"[photo-booth] staff cleared wall count={removed} kept={kept}"));
                    this.ui(this.RefreshStaff);
                    return Task.CompletedTask;
                });
                break;
            case PhotoBoothStaffAction.NextCamera:
                if (this.window is { } withCameras)
                    this.offUi(async () =>
                    {
                        var picked = await withCameras.NextCameraAsync().ConfigureAwait(false);
                        this.ui(() =>
                        {
                            if (picked is null)
                                return;
                            // The picked camera is stored on the host; a null pick changes
                            // nothing.
                            this.host.CameraPick = picked.Id;
                            this.log("[photo-booth] staff camera built_in=" + (picked.BuiltIn ? 1 : 0));
                            this.RefreshStaff();
                        });
                    });
                break;
            case PhotoBoothStaffAction.Done:
                this.staffOpen = false;
                if (this.window is { } panel)
                    panel.Staff(null);
                break;
        }
    }

    /// <summary>Closes everything and starts the window, the model and the conversation again.</summary>
    private void Restart(string why)
    {
        this.log("[photo-booth] event restart why=" + why);
        // The order matters: the call and window go first, then the tracker is swapped, and only
        // then is everything opened again. StartCall needs the new window in place, so OpenWindow
        // comes before it.
        this.HangUp("restart");
        this.CloseWindow();
        // Unsubscribing the old tracker keeps its late steps from reaching OnStep.
        this.visitors.Step -= this.OnStep;
        this.visitors = this.NewVisitors();
        this.visitors.Step += this.OnStep;
        // What was typed belongs to the previous session.
        this.host.ClearChat();
        this.OpenWindow();
        this.ReadyModel();
        this.StartCall();
    }

    /// <summary>Builds the staff panel's figures and shows them.</summary>
    private void RefreshStaff()
    {
        // Figures are gathered on the UI thread, with Stats and disk space read off it. The view
        // is shown only if the panel is still open on the same window.
        if (!this.staffOpen || this.window is not { } open)
            return;
        var startingIt = this.host.RestartScript is not null;
        // Giving up outranks memory. The bloat warning appears only when there is no restart
        // script, because with one the booth restarts the server itself.
        var warning = this.restart.GaveUp
            ? "The speech server failed to restart 3 times in a row, so the booth stopped trying. Restart it by hand."
            : this.speechServer.Bloated && !startingIt
                ? "The speech server is using a lot of memory. Restart it between visitors for faster replies."
                : null;
        var uptime = this.health.Uptime;
        var visitorCount = this.health.Visitors;
        var photos = this.health.Photos;
        var shared = this.health.Shared;
        var recoveries = this.supervisor.Recoveries;
        IReadOnlyList<string> errors = this.supervisor.LastErrors;
        IReadOnlyList<PhotoBoothPart> downs = this.supervisor.Downs;
        var p50 = this.health.FirstAudio(0.5);
        var p95 = this.health.FirstAudio(0.95);
        var restarted = this.restart.Shown(startingIt);
        var judge = this.Judge();
        var preview = open.PreviewPath;
        var opened = open.OpenCamera;
        var cameras = open.CameraCount;
        this.offUi(() =>
        {
            var stats = this.host.Stats();
            // Bytes become MB, so 5,368,709,120 bytes shows as 5120.
            var free = this.host.FreeDiskBytes() is { } b ? b / (1024 * 1024) : (long?)null;
            var view = new PhotoBoothStaffView(uptime,
                visitorCount,
                photos,
                shared,
                recoveries,
                p50,
                p95,
                stats.AvailableMb,
                free,
                errors,
                downs,
                preview,
                warning,
                restarted,
                opened is null ? null : opened.BuiltIn ? opened.Name + " (built in)" : opened.Name,
                cameras > 1,
                judge);
            this.ui(() =>
            {
                if (this.staffOpen && ReferenceEquals(this.window, open))
                    open.Staff(view);
            });
            return Task.CompletedTask;
        });
    }

    /// <summary>What the judge has been doing, in the words a staff member reads.</summary>
    private string Judge()
    {
        // There are three wordings: no judge on this call, a judge that is down (safe lines only),
        // and a judge that is on with its counts.
        if (this.call is not { } judged || !judged.HasJudge)
            return "None on this build";
        var (verdicts, flagged, missed) = this.health.Judgements;
        if (!this.host.JudgeUp)
            return FormattableString.Invariant($"Down, so the booth answers only with its safe lines ({missed} unanswered)");
        // The p95 suffix is left empty when there is no timing yet.
        var p95 = this.health.JudgeMs(0.95) is { } ms ? FormattableString.Invariant($", {ms} ms p95") : "";
        return FormattableString.Invariant($"On, fails closed: {verdicts} verdicts, {flagged} flagged, {missed} unanswered{p95}");
    }

    /// <summary>The first word of an error message, in lower case, for the health log.</summary>
    private static string Word(string why)
        => why.Split(' ', 2)[0].ToLowerInvariant();
}

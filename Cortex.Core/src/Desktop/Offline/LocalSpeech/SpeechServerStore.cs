using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The speech server on this PC: which server there is and where from, whether this PC can run it,
/// the license and models picked for it, setting it up (copying them in and writing the wiring),
/// and starting, stopping and hearing it, with why and when.
/// </summary>
public sealed class SpeechServerStore
{
    private const string SourceKey = "offline.speech_server.source";
    private const int AnswerTries = 30;

    private readonly SpeechServerSetup setup;
    private readonly IUserSettings settings;
    private readonly SpeechServerSources sources;
    private readonly Action<string> log;
    private readonly Func<Uri> listening;
    private readonly TimeProvider time;
    private readonly Func<bool> pinned;
    private readonly object gate = new();

    private SpeechServerHardware? hardware;
    private SpeechServerManifest? server;
    private string? serverFrom;
    private bool found;
    private string? pickedLicense;
    private string? pickedModels;
    private bool busy;
    private bool known;

    /// <param name="sources">Where a server may be; only the home folder when not given.</param>
    /// <param name="listening">The address speech is listened for at; the server's own when not given.</param>
    /// <param name="time">The clock; the setup's when not given.</param>
    /// <param name="pinned">Whether the listening address is set from outside (the environment), so it can't be switched to the assistant's.</param>
    public SpeechServerStore(SpeechServerSetup setup, IUserSettings settings, SpeechServerSources? sources = null,
        Action<string>? log = null, Func<Uri>? listening = null, TimeProvider? time = null, Func<bool>? pinned = null)
    {
        this.setup = setup;
        this.settings = settings;
        this.sources = sources ?? new SpeechServerSources([("installed", setup.Home)]);
        this.log = log ?? (_ => { });
        this.listening = listening ?? (() => setup.Address);
        this.time = time ?? setup.Time;
        this.pinned = pinned ?? (() => false);
    }

    /// <summary>Anything shown about the server may have changed.</summary>
    public event Action? Changed;

    /// <summary>The assistant's server came up and answers.</summary>
    public event Action? Ready;

    public string Home => setup.Home;

    /// <summary>Host and port the assistant's server answers at, such as 127.0.0.1:8000.</summary>
    public string Address => setup.Address.Authority;

    /// <summary>Host and port speech is listened for at.</summary>
    public string ListeningAddress => listening().Authority;

    public DateTimeOffset Now => time.GetUtcNow();

    /// <summary>The server there is; null when this PC has none.</summary>
    public SpeechServerManifest? Server { get { Find(); return server; } }

    /// <summary>Where the server came from: "developer", "installed" or "carried"; null without one.</summary>
    public string? ServerFrom { get { Find(); return serverFrom; } }

    /// <summary>What this PC can do for the server, surveyed on first ask.</summary>
    public SpeechServerHardware Hardware => hardware ?? SurveyNow();

    /// <summary>Whether you chose the server already on the port over the assistant's.</summary>
    public bool ChoseYours => settings.Get(SourceKey) == "yours";

    /// <summary>
    /// Yours when you chose it or speech is listened for at another address; the assistant's when at
    /// its own. Null until the server has been heard or refreshed.
    /// </summary>
    public LocalServerSource? Source
        => ChoseYours ? LocalServerSource.Yours
        : !known ? null
        : ListeningAddress == Address ? LocalServerSource.Cortexs
        : LocalServerSource.Yours;

    /// <summary>Whether switching to the assistant's server is possible: there is one, this PC could run it, and the address isn't set from outside.</summary>
    public bool CanUseCortex => Server is not null && SpeechServerHardwareCheck.CouldRun(Hardware) && !pinned();

    /// <summary>Whether the server at the listening address answered when last asked; null before.</summary>
    public bool? Answers { get; private set; }

    /// <summary>Whether the assistant's launcher said its server runs when last asked.</summary>
    public bool CortexRunning { get; private set; }

    /// <summary>
    /// The assistant's own server, set up here, stopped answering without you stopping it, so
    /// only a restart brings it back.
    /// </summary>
    public bool NeedsRestart =>
        Source == LocalServerSource.Cortexs && IsSetUp && Answers == false && !IsBusy && StoppedByYouAt is null;

    public bool IsBusy { get { lock (gate) return busy; } }

    /// <summary>When the work underway began.</summary>
    public DateTimeOffset BusySince { get; private set; }

    /// <summary>The step reached, with the copy's progress; null before anything happened.</summary>
    public SpeechServerProgress? Progress { get; private set; }

    /// <summary>The last line the launcher wrote on a start that failed.</summary>
    public string? LastSaid { get; private set; }

    public SpeechServerStart? LastStart { get; private set; }

    /// <summary>When you stopped the server; null unless it stays stopped because you did.</summary>
    public DateTimeOffset? StoppedByYouAt { get; private set; }

    public bool IsSetUp => setup.IsSetUp;

    /// <summary>Whether a license or models folder was picked and not yet copied in.</summary>
    public bool HasPicks => pickedLicense is not null || pickedModels is not null;

    /// <summary>The picked license file, else the copied one; null when there is neither.</summary>
    public string? License
    {
        get => pickedLicense ?? (setup.LicenseCopied ? setup.LicensePath : null);
        set { pickedLicense = value; Changed?.Invoke(); }
    }

    /// <summary>Whether the license shown is the copy in the server's folder.</summary>
    public bool LicenseCopied => pickedLicense is null && setup.LicenseCopied;

    public string LicensePath => setup.LicensePath;

    public DateOnly? LicenseExpiry => SpeechServerSetup.LicenseExpiry(License);

    /// <summary>Whether the license's expiry has passed or can't be read.</summary>
    public bool LicenseExpired => Expired(License);

    /// <summary>The picked models folder, else the copied one; null when there is neither.</summary>
    public string? Models
    {
        get => pickedModels ?? (setup.ModelsCopied ? setup.ModelsPath : null);
        set { pickedModels = value; Changed?.Invoke(); }
    }

    /// <summary>Whether the models shown are the copies in the server's folder.</summary>
    public bool ModelsCopied => pickedModels is null && setup.ModelsCopied;

    public string ModelsPath => setup.ModelsPath;

    public long CopiedModelsBytes => setup.CopiedModelsBytes;

    /// <summary>What's missing or out of date of the license and models, picked or copied.</summary>
    public IReadOnlyList<SpeechServerProblem> Problems
    {
        get
        {
            var problems = new List<SpeechServerProblem>();
            if (License is not { } license || !File.Exists(license)) problems.Add(SpeechServerProblem.NoLicense);
            else if (LicenseExpired) problems.Add(SpeechServerProblem.LicenseExpired);
            if (!SpeechServerFiles.HasModels(Models)) problems.Add(SpeechServerProblem.NotAModels);
            return problems;
        }
    }

    /// <summary>Finds the server and surveys the PC for it now.</summary>
    public SpeechServerHardware SurveyNow()
    {
        Find(again: true);
        var surveyed = SpeechServerHardwareCheck.Of(setup.Survey(server));
        hardware = surveyed;
        log($"[speech-server] survey hardware={surveyed}");
        return surveyed;
    }

    /// <summary>What was heard at the listening address: whether a server answered there.</summary>
    public void Heard(Uri address, bool answers = true)
    {
        Answers = answers;
        known = true;
        if (address.Authority == Address && !answers && Progress?.Step == SpeechServerStep.ServerUp) Progress = null;
        Changed?.Invoke();
    }

    /// <summary>Looks again for the server, asks its launcher whether it runs and whether it answers.</summary>
    public async Task RefreshAsync()
    {
        Find(again: true);
        if (hardware is null) SurveyNow();
        if (server is not null && !IsBusy)
        {
            var running = await setup.RunAsync("status", _ => { }, CancellationToken.None, server.Folder).ConfigureAwait(false) == 0;
            var answering = await setup.AnswersAsync().ConfigureAwait(false);
            CortexRunning = running;
            if (ListeningAddress == Address) Answers = answering;
            if (running && answering) Progress = Step(SpeechServerStep.ServerUp);
            else if (Progress?.Step == SpeechServerStep.ServerUp) Progress = null;
        }
        known = true;
        Changed?.Invoke();
    }

    /// <summary>
    /// Starts the assistant's server unless it runs already. A start you didn't ask for doesn't
    /// undo a stop you made. False when it isn't up afterwards.
    /// </summary>
    public async Task<bool> EnsureRunningAsync(SpeechServerTrigger why = SpeechServerTrigger.UserAction)
    {
        if (why == SpeechServerTrigger.UserAction) StoppedByYouAt = null;
        else if (StoppedByYouAt is not null) return false;
        if (ChoseYours || Server is not { } running || !Licensed(setup.LicensePath, why) || !IsSetUp || Hardware != SpeechServerHardware.Supported) return false;
        if (!Begin(null)) return false;
        try
        {
            return await StartAsync(running, why).ConfigureAwait(false);
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Whether the assistant's server may be started now by something outside the store (a restart script): its
    /// license holds, or you chose your own server; when not, the progress line says why.
    /// </summary>
    public bool MayStart(SpeechServerTrigger why) => ChoseYours || Licensed(setup.LicensePath, why);

    /// <summary>Stops the assistant's server and starts it again.</summary>
    public async Task<bool> RestartAsync()
    {
        if (Server is not { } running || !Licensed(setup.LicensePath, SpeechServerTrigger.You) || !Begin(null)) return false;
        try
        {
            StoppedByYouAt = null;
            await setup.StopAsync(_ => { }, CancellationToken.None, running.Folder).ConfigureAwait(false);
            CortexRunning = false;
            return await StartAsync(running, SpeechServerTrigger.You).ConfigureAwait(false);
        }
        finally
        {
            End();
        }
    }

    /// <summary>Stops the assistant's server on your say; it stays stopped until you start it.</summary>
    public async Task StopAsync()
    {
        if (Server is not { } running || IsBusy) return;
        await setup.StopAsync(_ => { }, CancellationToken.None, running.Folder).ConfigureAwait(false);
        CortexRunning = false;
        StoppedByYouAt = Now;
        Progress = null;
        log("[speech-server] stopped by you");
        Changed?.Invoke();
    }

    /// <summary>
    /// Copies the picked license and models into the server's folder, checks the copies, writes the
    /// wiring with the server stopped, then starts it.
    /// </summary>
    public async Task SetUpAsync(CancellationToken ct = default)
    {
        if (!Licensed(License, SpeechServerTrigger.Setup) || Problems.Count > 0 || !Begin(SpeechServerStep.CopyingFiles)) return;
        var copy = new SpeechServerCopyProgress(0, 0, 0, 0);
        var staging = setup.ModelsPath + ".new";
        try
        {
            var license = License!;
            var models = Models!;
            var copyModels = !string.Equals(Path.GetFullPath(models), Path.GetFullPath(setup.ModelsPath), StringComparison.OrdinalIgnoreCase);
            var needed = (copyModels ? SpeechServerFiles.Size(models) : 0) + new FileInfo(license).Length;
            var free = setup.Files.FreeBytes(Directory.GetParent(setup.Home)?.FullName ?? setup.Home) ?? long.MaxValue;
            copy = new(0, 0, needed, free);
            if (free < needed)
            {
                Progress = Step(SpeechServerStep.DestinationFull, copy);
                return;
            }
            Progress = Step(SpeechServerStep.CopyingFiles, copy);
            if (copyModels)
            {
                setup.Files.DeleteFolder(staging);
                await setup.Files.CopyFolderAsync(models, staging, needed, free, Copied, ct).ConfigureAwait(false);
                Progress = Step(SpeechServerStep.VerifyingCopy, copy = copy with { Percent = 0 });
                if (!setup.Files.Matches(models, staging, needed, free, Verified))
                {
                    Progress = Step(SpeechServerStep.CopyFailed, copy, "the copied models don't match the picked ones");
                    return;
                }
            }
            if (!string.Equals(Path.GetFullPath(license), Path.GetFullPath(setup.LicensePath), StringComparison.OrdinalIgnoreCase))
                setup.Files.CopyLicense(license, setup.LicensePath);

            Progress = Step(SpeechServerStep.WritingWiring, copy);
            Changed?.Invoke();
            if (CortexRunning) await setup.StopAsync(_ => { }, ct, server?.Folder).ConfigureAwait(false);
            CortexRunning = false;
            if (copyModels)
            {
                setup.Files.DeleteFolder(setup.ModelsPath);
                Directory.Move(staging, setup.ModelsPath);
            }
            setup.WriteWiring();
            pickedLicense = null;
            pickedModels = null;
            Progress = null;
        }
        catch (OperationCanceledException)
        {
            Progress = Step(SpeechServerStep.UserStopped, copy);
            return;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            log("[speech-server] copy failed: " + e.Message);
            Progress = Step(SpeechServerStep.CopyFailed, copy, e.Message);
            return;
        }
        finally
        {
            End();
        }
        await EnsureRunningAsync(SpeechServerTrigger.Setup).ConfigureAwait(false);

        void Copied(SpeechServerCopyProgress now) { copy = now; Progress = Step(SpeechServerStep.CopyingFiles, now); }
        void Verified(SpeechServerCopyProgress now) { copy = now; Progress = Step(SpeechServerStep.VerifyingCopy, now); }
    }

    /// <summary>Deletes the copied models, stopping the server first when it runs.</summary>
    public async Task RemoveModelsAsync()
    {
        if (!Begin(SpeechServerStep.RemovingModels)) return;
        try
        {
            if (CortexRunning) await setup.StopAsync(_ => { }, CancellationToken.None, server?.Folder).ConfigureAwait(false);
            CortexRunning = false;
            setup.Files.DeleteFolder(setup.ModelsPath);
            Progress = null;
        }
        finally
        {
            End();
        }
    }

    /// <summary>Uses the assistant's server again rather than yours, and starts it.</summary>
    public void UseCortex()
    {
        settings.Set(SourceKey, null);
        Changed?.Invoke();
        _ = EnsureRunningAsync(SpeechServerTrigger.UserAction);
    }

    /// <summary>Uses the server already on the port rather than the assistant's.</summary>
    public void UseYours()
    {
        settings.Set(SourceKey, "yours");
        Changed?.Invoke();
    }

    /// <summary>Brings the server up for a tour; true when there's nothing of the assistant's to bring up.</summary>
    public async Task<bool> UpForTourAsync()
        => Source == LocalServerSource.Yours || !IsSetUp || await EnsureRunningAsync(SpeechServerTrigger.Tour).ConfigureAwait(false);

    /// <summary>Brings the server up before the voice runtime; true when there's nothing of the assistant's to wait for.</summary>
    public async Task<bool> UpForVoiceRuntimeAsync(CancellationToken ct)
    {
        if (Source == LocalServerSource.Yours || !IsSetUp || Hardware != SpeechServerHardware.Supported) return true;
        ct.ThrowIfCancellationRequested();
        return await EnsureRunningAsync(SpeechServerTrigger.TalkHere).ConfigureAwait(false);
    }

    /// <summary>Stops the assistant's server when Work offline no longer needs it; true when it stopped one.</summary>
    public async Task<bool> ReleaseAsync()
    {
        if (!CortexRunning || Server is not { } running || IsBusy) return false;
        await setup.StopAsync(_ => { }, CancellationToken.None, running.Folder).ConfigureAwait(false);
        CortexRunning = false;
        Progress = null;
        Changed?.Invoke();
        return true;
    }

    /// <summary>
    /// Asks the launcher whether the server runs; when it doesn't but something answers, the port is
    /// another program's. Otherwise starts it and waits for it to answer.
    /// </summary>
    private async Task<bool> StartAsync(SpeechServerManifest running, SpeechServerTrigger why)
    {
        var ct = CancellationToken.None;
        var status = await setup.RunAsync("status", _ => { }, ct, running.Folder).ConfigureAwait(false);
        if (status == 0 && await setup.AnswersAsync(ct).ConfigureAwait(false))
        {
            CortexRunning = true;
            Answers = true;
            Progress = Step(SpeechServerStep.ServerUp);
            return true;
        }
        if (status != 0 && await setup.AnswersAsync(ct).ConfigureAwait(false))
        {
            Progress = Step(SpeechServerStep.PortInUse);
            log($"[speech-server] start why={why} outcome=port_in_use");
            return false;
        }
        string? last = null;
        var code = await setup.RunAsync("start", line => { if (!string.IsNullOrWhiteSpace(line)) last = line; }, ct, running.Folder)
            .ConfigureAwait(false);
        if (code != 0)
        {
            LastSaid = last;
            Progress = Step(SpeechServerStep.ServerCrashed, line: last);
            log($"[speech-server] start why={why} outcome=crashed code={code}");
            return false;
        }
        CortexRunning = true;
        for (var tries = 0; tries < AnswerTries; tries++)
        {
            if (tries > 0) await Task.Delay(TimeSpan.FromSeconds(1), time).ConfigureAwait(false);
            if (!await setup.AnswersAsync(ct).ConfigureAwait(false)) continue;
            Answers = true;
            known = true;
            LastStart = new(why, Now);
            Progress = Step(SpeechServerStep.ServerUp);
            log($"[speech-server] start why={why} outcome=up");
            Ready?.Invoke();
            return true;
        }
        Progress = Step(SpeechServerStep.HealthCheckFailed);
        log($"[speech-server] start why={why} outcome=no_answer");
        return false;
    }

    /// <summary>
    /// Whether a license file is there and hasn't expired by the store's clock (an expiry that can't be
    /// read counts as expired); when not, the progress line says why and nothing is started or set up.
    /// </summary>
    private bool Licensed(string? license, SpeechServerTrigger why)
    {
        var refused = license is null || !File.Exists(license) ? "there is no license"
            : !Expired(license) ? null
            : SpeechServerSetup.LicenseExpiry(license) is { } day ? $"the license expired on {day:yyyy-MM-dd}"
            : "the license's expiry can't be read";
        if (refused is null) return true;
        Progress = Step(SpeechServerStep.NotLicensed, line: refused);
        log($"[speech-server] start why={why} outcome=not_licensed ({refused})");
        Changed?.Invoke();
        return false;
    }

    /// <summary>Whether a license's expiry has passed by the store's clock, or can't be read.</summary>
    private bool Expired(string? license) => SpeechServerSetup.LicenseExpired(license, DateOnly.FromDateTime(Now.UtcDateTime));

    private void Find(bool again = false)
    {
        if (found && !again) return;
        (server, serverFrom) = sources.Find();
        found = true;
    }

    private bool Begin(SpeechServerStep? step)
    {
        lock (gate)
        {
            if (busy) return false;
            busy = true;
        }
        BusySince = Now;
        Progress = step is { } at ? Step(at) : null;
        Changed?.Invoke();
        return true;
    }

    private void End()
    {
        lock (gate) busy = false;
        Changed?.Invoke();
    }

    private static SpeechServerProgress Step(SpeechServerStep step, SpeechServerCopyProgress? copy = null, string? line = null)
        => new(step, copy ?? new(0, 0, 0, 0), line);
}

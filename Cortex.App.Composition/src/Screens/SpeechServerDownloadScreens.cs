/*
 * Sets up one of five speech server download states for a screen and keeps the resulting store and
 * download in static properties for the page to read. Show checks the state name, builds a folder
 * under ScreensScratch.Fresh, and puts an installed bundle there only for update-available. It
 * then wires the real setup, store and download types to in-memory fakes of the machine, bundle
 * API, byte fetch, disk and clock, and starts an offer or an update check without awaiting it.
 * Hide cancels the shown download and clears both properties.
 */
using Cortex.App.Pages.Personalize;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Features.Privacy;
using Cortex.Wire.SpeechServer;

namespace Cortex.App.Screens;

/// <summary>The download's five screens. Each state drives the real
/// <see cref="SpeechServerSetup"/>, <see cref="SpeechServerStore"/> and
/// <see cref="SpeechServerDownload"/> against fakes of the network, the disk and the machine.</summary>
public static class SpeechServerDownloadScreens
{
    public const string Kind = "speech-server-download";

    /// <summary>
    /// Used only in the unknown-state message, so it must be kept in step with the cases of the
    /// switch in Show.
    /// </summary>
    const string States = "downloading, failed, not-enabled, metered, update-available";
    const string Published = "20261129-f3fee96f1";
    const string Installed = "20261101-7c1d2e3f";
    /// <summary>
    /// Reported both as the bundle's size and as the fetch's length; HeldAt is about 48 percent of
    /// it, so progress stalls near the middle.
    /// </summary>
    const long Size = 256131368;

    // Where the fake body stops and waits, so the screen holds part-way through the download.
    const long HeldAt = 122943056;

    /// <summary>
    /// Null until Show succeeds, and set back to null by Hide.
    /// </summary>
    public static SpeechServerStore Store { get; private set; }
    public static SpeechServerDownload Shown { get; private set; }

    public static string Show(string state, PersonalizeHubViewModel personalize)
    {
        // Unknown states are rejected before anything is written to disk; a null return from Show
        // means the screen was set up.
        switch (state)
        {
            case "downloading":
            case "failed":
            case "not-enabled":
            case "metered":
            case "update-available":
                break;
            default:
                return $"unknown speech server download state '{state}' ({States})";
        }

        var folder = Path.Combine(ScreensScratch.Fresh(Kind), "olympus");

        // An installed server on an older bundle, with a model, for the update to replace.
        var updating = state == "update-available";
        if (updating)
        {
            Write(Path.Combine(folder, "MANIFEST.json"), """{ "version": "20261101-7c1d2e3f", "licensed": true, "separate_models": true, "ryzen_ai": "1.8.0" }""");
            Write(Path.Combine(folder, "olympus-local.cmd"));
            Write(Path.Combine(folder, "license", "license.dg"));
            // Only the length is set, giving a 2,097,152-byte model file of zeros; the using
            // disposes it at the end of this block.
            using var model = File.Create(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "models")).FullName,
                "flux-stt-general-en.dg"));
            model.SetLength(2 * 1024 * 1024);
        }

        var machine = new Machine();
        // The readiness callback answers from machine.Serving, so the server counts as up only
        // after the fake machine has been given start.
        var setup = new SpeechServerSetup(folder, machine, null, (_, _) => Task.FromResult(machine.Serving));
        var settings = new InMemoryUserSettings();
        if (updating) settings.Set("offline.speech_server.downloaded_version", Installed);

        // Surveyed now, and heard at its own address.
        var server = new SpeechServerStore(setup, settings, null, null, () => setup.Address);
        server.SurveyNow();
        server.Heard(setup.Address);

        // The metered callback is true only in the metered state; Ticking replaces the wall clock.
        var download = new SpeechServerDownload(folder, new Api(state), new Fetch(), new Disk(), settings,
            () => state == "metered", null, null, null, null, null, new Ticking());

        if (updating)
        {
            // The update is checked for once the installed server has started.
            _ = Then(server.EnsureRunningAsync(), () => download.CheckForUpdateAsync());
        }
        else
        {
            // Not awaited, so Show returns while the offer is still in progress.
            _ = download.OfferAsync();
        }

        Store = server;
        Shown = download;
        personalize?.Forget("offline");
        return null;
    }

    public static void Hide(PersonalizeHubViewModel personalize)
    {
        // With nothing shown, Hide returns at once and Forget is not called.
        if (Shown is null) return;
        Shown.Cancel();
        Store = null;
        Shown = null;
        personalize?.Forget("offline");
    }

    static async Task Then(Task run, Func<Task> after)
    {
        // ConfigureAwait(false) lets the continuation run on any thread rather than the caller's
        // context.
        await run.ConfigureAwait(false);
        await after().ConfigureAwait(false);
    }

    static void Write(string path, string text = "")
    {
        // Missing parent folders are created first, so nested paths such as license/license.dg can
        // be written.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
    }

    // A PC with an NPU.
    static readonly SpeechServerMachineFacts RyzenAiPc = new(
        "AMD Ryzen AI 9 465 w/ Radeon 880M",
        [new NpuDevice(@"PCI\VEN_1022&DEV_17F0&REV_10\0", "AMD", "NPU Compute Accelerator Device", true, "32.0.203.329")],
        true);

    /// <summary>The cloud, reduced to what the page sees of it.</summary>
    sealed class Api(string state) : ISpeechServerBundleApi
    {
        /// <summary>
        /// failed gives a network exception, not-enabled a refusal, and every other state, metered
        /// included, a bundle of Size bytes at Published.
        /// </summary>
        public Task<SpeechServerBundle> BundleAsync(CancellationToken ct) => state switch
        {
            // No network.
            "failed" => Task.FromException<SpeechServerBundle>(new HttpRequestException("no network")),
            "not-enabled" => Task.FromException<SpeechServerBundle>(new SpeechServerBundleRefused(SpeechServerBundleRefusal.NotForYou)),
            _ => Task.FromResult(new SpeechServerBundle
            {
                Version = Published,
                Sha256 = new string('0', 64),
                Size = Size,
                Url = "https://bundles.example/olympus.zip",
                ExpiresAt = DateTimeOffset.UtcNow.AddDays(1).ToString("O", System.Globalization.CultureInfo.InvariantCulture),
            }),
        };

        /// <summary>
        /// Download events are accepted and discarded.
        /// </summary>
        public Task PostAsync(SpeechServerDownloadEventRequest sent, CancellationToken ct) => Task.CompletedTask;
    }

    /// <summary>The bytes: zeros made in memory, so nothing is downloaded.</summary>
    sealed class Fetch : ISpeechServerBundleFetch
    {
        /// <summary>
        /// The requested offset is ignored: every open returns a new Held stream that starts at
        /// byte zero, with Size as its length and status 200.
        /// </summary>
        public Task<SpeechServerFetch> OpenAsync(Uri url, long from, CancellationToken ct)
            => Task.FromResult(new SpeechServerFetch(SpeechServerFetchAnswer.Served, new Held(), Size, 200, null));

        sealed class Held : Stream
        {
            long sent;

            // Zeros up to HeldAt, then a wait that only cancelling ends.
            public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken ct = default)
            {
                // Task.Delay(-1, ct) never finishes on its own; cancelling ct ends it with an
                // exception. Because of this, a read never returns 0, and the reader never reaches
                // the end of the stream.
                if (sent >= HeldAt) await Task.Delay(-1, ct).ConfigureAwait(false);

                // Each read fills the smaller of the buffer and what is left before HeldAt. For
                // example, with sent at 122,900,000 and an 81,920-byte buffer, only 43,056 bytes
                // come back, and the next read waits.
                var count = (int)Math.Min(buffer.Length, HeldAt - sent);
                buffer.Span[..count].Clear();
                sent += count;
                return count;
            }

            /// <summary>
            /// Only the async read path works; synchronous readers get NotSupportedException.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() {}
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }
    }

    /// <summary>A disk that keeps only the lengths of the files written to it and the
    /// texts stored on it.</summary>
    sealed class Disk : ISpeechServerDisk
    {
        /// <summary>
        /// Keys ignore case, so paths that differ only in letter case refer to the same entry.
        /// </summary>
        readonly Dictionary<string, long> lengths = new(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> texts = new(StringComparer.OrdinalIgnoreCase);

        public long? FreeBytes(string folder) => null;

        /// <summary>
        /// A file never written reports length 0.
        /// </summary>
        public long Length(string file) => lengths.GetValueOrDefault(file);

        public Stream Write(string file, bool append)
        {
            // Appending keeps the stored length and adds to it: writing 100 bytes and then
            // appending 50 leaves 150, while a new non-append write resets it to 0 first.
            if (!append) lengths[file] = 0;
            return new Counting(count => lengths[file] = lengths.GetValueOrDefault(file) + count);
        }

        /// <summary>
        /// Reading file bytes back is not supported.
        /// </summary>
        public Stream Read(string file) => throw new NotSupportedException();
        public string ReadText(string file) => texts.GetValueOrDefault(file);
        public void WriteText(string file, string text) => texts[file] = text;
        public void DeleteFile(string file) { lengths.Remove(file); texts.Remove(file); }

        // The fake holds no zip.
        public IReadOnlyList<SpeechServerZipEntry> Entries(string zip) => throw new NotSupportedException();
        public void Unzip(string zip, string prefix, string folder, Action<long> unpacked, CancellationToken ct) => throw new NotSupportedException();
        /// <summary>
        /// Only files opened with Write count as existing; texts stored with WriteText do not.
        /// </summary>
        public bool Exists(string path) => lengths.ContainsKey(path);
        public void Move(string from, string to) => throw new NotSupportedException();
        public void DeleteFolder(string folder) {}

        sealed class Counting(Action<int> wrote) : Stream
        {
            public override ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken ct = default)
            {
                // Only the byte count is passed on; the bytes themselves are dropped.
                wrote(buffer.Length);
                return ValueTask.CompletedTask;
            }

            public override void Write(byte[] buffer, int offset, int count) => wrote(count);
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() {}
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }

    /// <summary>Time that moves on by the progress throttle's interval at every reading,
    /// so nothing has to wait on a wall clock.</summary>
    sealed class Ticking : TimeProvider
    {
        /// <summary>
        /// Starts at the real current time and advances only when it is read.
        /// </summary>
        DateTimeOffset now = DateTimeOffset.UtcNow;
        public override DateTimeOffset GetUtcNow()
        {
            // Each call moves the time on by one throttle interval under a lock, so every reading,
            // even from concurrent callers, is one interval later than the one before.
            lock (this) return now += SpeechServerProgressThrottle.Interval;
        }
    }

    /// <summary>A machine that runs nothing: it only remembers whether the server was
    /// started or stopped.</summary>
    internal sealed class Machine : ISpeechServerMachine
    {
        public bool Serving { get; private set; }

        /// <summary>
        /// status returns 0 while serving and 1 otherwise; every other command returns 0, and only
        /// start and stop change Serving. The script and line arguments are ignored.
        /// </summary>
        public Task<int> RunAsync(string script, string command, Action<string> line, CancellationToken ct)
        {
            if (command == "status") return Task.FromResult(Serving ? 0 : 1);
            if (command == "start") Serving = true;
            if (command == "stop") Serving = false;
            return Task.FromResult(0);
        }

        public void Link(string link, string target) {}
        public bool IsLink(string path) => false;
        public void Unlink(string path) {}
        public void Unblock(string file) {}

        // Every survey finds the same PC.
        public SpeechServerMachineFacts Survey(string ryzenAiVersion) => RyzenAiPc;
        /// <summary>
        /// The home path is ignored; the answer follows only whether the fake server was started.
        /// </summary>
        public bool RunsFrom(string home) => Serving;
    }
}

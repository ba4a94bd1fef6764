using System.Globalization;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The speech server's folder and what is done to it: where its license, models and wiring file
/// go, running its launcher (start, stop, status), and asking whether it answers.
/// </summary>
public sealed class SpeechServerSetup
{
    /// <summary>The port the assistant's own speech server listens on.</summary>
    public const int Port = 8000;

    /// <summary>The launcher every server folder carries.</summary>
    public const string Script = "olympus-local.cmd";

    private readonly ISpeechServerMachine machine;
    private readonly Action<string> log;
    private readonly Func<Uri, CancellationToken, Task<bool>> answers;

    /// <param name="home">The folder the server is installed in and its license and models are copied to.</param>
    /// <param name="answers">Asks whether a server answers at an address; a connection to its port when not given.</param>
    /// <param name="files">Copies and measures the files; one over this PC's drives when not given.</param>
    /// <param name="time">The clock; the system's when not given.</param>
    public SpeechServerSetup(string home, ISpeechServerMachine machine, Action<string>? log = null,
        Func<Uri, CancellationToken, Task<bool>>? answers = null, SpeechServerFiles? files = null, TimeProvider? time = null)
    {
        Home = home;
        this.machine = machine;
        this.log = log ?? (_ => { });
        this.answers = answers ?? ConnectsAsync;
        Files = files ?? new SpeechServerFiles(log: log);
        Time = time ?? TimeProvider.System;
    }

    public string Home { get; }

    public SpeechServerFiles Files { get; }

    public TimeProvider Time { get; }

    /// <summary>Where the assistant's own server answers.</summary>
    public Uri Address => new($"ws://127.0.0.1:{Port}/");

    /// <summary>The server installed in the home folder; null when none is.</summary>
    public SpeechServerManifest? Installed => SpeechServerManifest.Read(Home);

    /// <summary>Whether a server runs from the home folder now.</summary>
    public bool RunsHere => machine.RunsFrom(Home);

    public string LicensePath => Path.Combine(Home, "license", "license.dg");

    public string ModelsPath => Path.Combine(Home, "models");

    /// <summary>The file that tells the server where its license and models are and which port to take.</summary>
    public string WiringPath => Path.Combine(Home, "wiring.json");

    public bool LicenseCopied => File.Exists(LicensePath);

    public bool ModelsCopied => SpeechServerFiles.HasModels(ModelsPath);

    public long CopiedModelsBytes => SpeechServerFiles.Size(ModelsPath);

    /// <summary>Set up once the license and the models are both copied in.</summary>
    public bool IsSetUp => LicenseCopied && ModelsCopied;

    /// <summary>What this PC has for the server; the Ryzen AI Software asked for is the server's own.</summary>
    public SpeechServerMachineFacts Survey(SpeechServerManifest? server) => machine.Survey(server?.RyzenAi ?? "");

    public Task<bool> AnswersAsync(CancellationToken ct = default) => answers(Address, ct);

    /// <summary>Runs the launcher in a server's folder (the home folder when none is given); its exit code.</summary>
    public Task<int> RunAsync(string command, Action<string> line, CancellationToken ct, string? folder = null)
    {
        log($"[speech-server] {command} folder={folder ?? Home}");
        return machine.RunAsync(Path.Combine(folder ?? Home, Script), command, line, ct);
    }

    /// <summary>Stops the server running from a folder (the home folder when none is given).</summary>
    public Task StopAsync(Action<string> line, CancellationToken ct, string? folder = null) => RunAsync("stop", line, ct, folder);

    /// <summary>Writes the wiring file: the license, the models folder and the port.</summary>
    public void WriteWiring()
    {
        Directory.CreateDirectory(Home);
        File.WriteAllText(WiringPath, JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["license"] = LicensePath,
            ["models"] = ModelsPath,
            ["port"] = Port,
        }));
        machine.Unblock(Path.Combine(Home, Script));
    }

    /// <summary>
    /// The expiry written in a license file ("expires: 2027-03-01" or "expiry": "2027-03-01");
    /// null when it names none or can't be read.
    /// </summary>
    public static DateOnly? LicenseExpiry(string? license) => ReadExpiry(license).Day;

    /// <summary>
    /// Whether a license counts as expired on a day: its expiry has passed, or it names an expiry
    /// (or can't be read at all) and no date can be read from it.
    /// </summary>
    public static bool LicenseExpired(string? license, DateOnly today) =>
        ReadExpiry(license) is (true, var day) && (day is not { } known || known < today);

    private static (bool Names, DateOnly? Day) ReadExpiry(string? license)
    {
        if (license is null || !File.Exists(license)) return (false, null);
        string text;
        try { text = File.ReadAllText(license); }
        catch (IOException) { return (true, null); }
        var found = Regex.Match(text, @"expir\w*[""']?\s*[:=]\s*[""']?([^""'\r\n]*)", RegexOptions.IgnoreCase);
        if (!found.Success) return (false, null);
        var date = Regex.Match(found.Groups[1].Value, @"^\d{4}-\d{2}-\d{2}");
        return (true, date.Success && DateOnly.TryParseExact(date.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day)
            ? day
            : null);
    }

    private static async Task<bool> ConnectsAsync(Uri address, CancellationToken ct)
    {
        using var client = new TcpClient();
        using var soon = CancellationTokenSource.CreateLinkedTokenSource(ct);
        soon.CancelAfter(TimeSpan.FromSeconds(2));
        try
        {
            await client.ConnectAsync(address.Host, address.Port, soon.Token).ConfigureAwait(false);
            return true;
        }
        catch (Exception e) when (e is SocketException or OperationCanceledException)
        {
            return false;
        }
    }
}

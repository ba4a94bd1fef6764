using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.App.Composition;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.App.WinUI.Bench;

/// <summary>
/// The bench's side of Cortex. It reads one command a line from the bench (<c>open</c>,
/// <c>say &lt;words&gt;</c>, <c>close</c>, <c>quit [code]</c>) and writes one JSON object a line
/// back for each thing the offline commands do: the session's phases, the words heard, each
/// desktop step and its result, each line said, the session's end.
/// </summary>
public sealed class BenchHost
{
    /// <summary>What the bench asks of the app: open Talk (true when it opened), close it, end the process.</summary>
    public sealed record Controls(Func<Task<bool>> Open, Func<Task> Close, Action<int> Quit);

    private readonly BenchMicrophone microphone;
    private readonly AppServices services;
    private readonly Controls controls;
    private readonly TextReader input;
    private readonly TextWriter output;
    private readonly Action<string> log;
    private readonly object writing = new();
    private readonly Queue<string> heard = new();

    public BenchHost(BenchMicrophone microphone, AppServices services, Controls controls,
        TextReader input, TextWriter output, Action<string> log)
    {
        this.microphone = microphone;
        this.services = services;
        this.controls = controls;
        this.input = input;
        this.output = output;
        this.log = log;
        Rig = new BenchRig(new Script(this), StepAsync, SessionCreated, speaker => new Mouth(this, speaker));
    }

    /// <summary>The rig the services run offline commands through.</summary>
    public BenchRig Rig { get; }

    /// <summary>Serves the bench until it quits or closes its end; then the process ends.</summary>
    public async Task RunAsync()
    {
        Write(new JsonObject { ["event"] = "ready" });
        var code = 0;
        while (await input.ReadLineAsync().ConfigureAwait(false) is { } line)
        {
            var text = line.Trim();
            var space = text.IndexOf(' ');
            var command = space < 0 ? text : text[..space];
            var rest = space < 0 ? "" : text[(space + 1)..].Trim();
            try
            {
                switch (command)
                {
                    case "":
                        continue;
                    case "open":
                        var opened = await controls.Open().ConfigureAwait(false);
                        Write(new JsonObject
                        {
                            ["event"] = "opened",
                            ["ok"] = opened,
                            ["may_run"] = services.OfflineCommandsMayRun,
                        });
                        continue;
                    case "say":
                        lock (heard)
                        {
                            heard.Enqueue(rest);
                        }
                        microphone.Utterance();
                        continue;
                    case "close":
                        await controls.Close().ConfigureAwait(false);
                        Write(new JsonObject { ["event"] = "closed" });
                        continue;
                    case "quit":
                        code = int.TryParse(rest, out var asked) ? asked : 0;
                        break;
                    default:
                        Write(new JsonObject { ["event"] = "error", ["message"] = "unknown command: " + command });
                        continue;
                }
            }
            catch (Exception error) when (error is not OutOfMemoryException)
            {
                log("[bench] " + command + " failed: " + error.Message);
                Write(new JsonObject { ["event"] = "error", ["message"] = command + ": " + error.Message });
                continue;
            }
            break;
        }
        log($"[bench] quit code={code}");
        controls.Quit(code);
    }

    private async Task<FastPathResult> StepAsync(FastIntent intent, Func<Task<FastPathResult>> real)
    {
        Write(new JsonObject { ["event"] = "step", ["intent"] = intent.ToString() });
        var result = await real().ConfigureAwait(false);
        Write(new JsonObject { ["event"] = "result", ["result"] = result.ToString() });
        return result;
    }

    private void SessionCreated(OfflineCommandSession session, LocalFirstRecognizer hearing)
    {
        Write(new JsonObject { ["event"] = "session" });
        session.Changed += state => Write(new JsonObject { ["event"] = "phase", ["phase"] = state.Phase.ToString() });
        session.Ran += id => Write(new JsonObject { ["event"] = "ran", ["id"] = id });
        session.Ended += reason => Write(new JsonObject { ["event"] = "ended", ["reason"] = reason });
    }

    private void Write(JsonObject line)
    {
        lock (writing)
        {
            output.WriteLine(line.ToJsonString(new JsonSerializerOptions { WriteIndented = false }));
            output.Flush();
        }
    }

    /// <summary>Hears the words the bench said, one utterance each, in order.</summary>
    private sealed class Script(BenchHost host) : IOfflineRecognizer
    {
        public Task<string?> RecognizeAsync(ReadOnlyMemory<byte> pcm, string language, CancellationToken ct)
        {
            string? words;
            lock (host.heard)
            {
                words = host.heard.Count > 0 ? host.heard.Dequeue() : null;
            }
            host.Write(new JsonObject { ["event"] = "heard", ["words"] = words });
            return Task.FromResult(words);
        }
    }

    /// <summary>Tells the bench each line before it is said.</summary>
    private sealed class Mouth(BenchHost host, IOfflineSpeaker speaker) : IOfflineSpeaker
    {
        public Task SpeakAsync(string text, string? voice, CancellationToken ct)
        {
            host.Write(new JsonObject { ["event"] = "said", ["text"] = text });
            return speaker.SpeakAsync(text, voice, ct);
        }
    }
}

/*
 * Runs a JSON-RPC conversation with a local MCP server child process, one JSON message per line
 * over its standard input and output. Public calls first make sure a child is started and
 * initialized, then send a request with a fresh id and park a TaskCompletionSource under that id.
 * A background reader matches answers back by id, replies to the server's own requests and passes
 * notifications on. When the output ends, every pending request fails, and the next call starts a
 * new child.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// A client for one local MCP server over its standard input and output: JSON-RPC messages, one
/// a line. The server is started on first use (and again after it has gone), greeted with
/// initialize, and then asked for its tools and to call them. Anything that keeps an answer from
/// coming back throws <see cref="LocalMcpException"/>.
/// </summary>
public sealed class StdioMcpTransport(
    LocalMcpLaunch launch,
    ILocalMcpLauncher launcher,
    Action<string> log,
    TimeSpan? timeout,
    Action<JsonObject>? notified) : IDisposable
{
    public const string ProtocolVersion = "2025-06-18";

    /// <summary>How long a request waits for its answer when no timeout is given.</summary>
    public static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Held while checking and starting the child, so two callers racing on first use launch only
    /// one process.
    /// </summary>
    private readonly SemaphoreSlim _starting = new(1, 1);
    /// <summary>
    /// Keeps whole lines from interleaving when callers and the reader's replies write at once.
    /// </summary>
    private readonly SemaphoreSlim _writing = new(1, 1);
    /// <summary>
    /// Requests awaiting an answer, keyed by their JSON-RPC id; the reader completes them and
    /// RequestAsync removes its own entry when done.
    /// </summary>
    private readonly ConcurrentDictionary<long, TaskCompletionSource<JsonObject>> _pending = new();
    private LocalMcpChild? _child;
    private Task? _reading;
    private long _nextId;

    /// <summary>Every tool the server offers, each as its tools/list entry (name, description, inputSchema).</summary>
    public async Task<JsonArray> DiscoverAsync(CancellationToken ct)
    {
        await StartedAsync(ct).ConfigureAwait(false);
        var tools = new JsonArray();
        string? cursor = null;
        do
        {
            // Pages through tools/list: the first request has no cursor, each later one passes the
            // previous page's nextCursor, and the loop stops when a page has none. A page without
            // a tools array adds nothing.
            var page = await RequestAsync("tools/list",
                cursor is null ? new JsonObject() : new JsonObject { ["cursor"] = cursor }, ct).ConfigureAwait(false);
            // Entries are deep-cloned because a JsonNode can belong to only one parent, and these
            // already sit in the page's array.
            foreach (var tool in page["tools"] as JsonArray ?? new JsonArray()) tools.Add(tool?.DeepClone());
            cursor = page["nextCursor"]?.GetValue<string>();
        }
        while (cursor is not null);
        return tools;
    }

    /// <summary>Calls the tool a tools/list entry names; the answer's result (content, structuredContent, isError).</summary>
    public async Task<JsonObject> CallAsync(JsonObject tool, JsonObject arguments, CancellationToken ct)
    {
        await StartedAsync(ct).ConfigureAwait(false);
        return await RequestAsync("tools/call", new JsonObject
        {
            ["name"] = tool["name"]!.GetValue<string>(),
            ["arguments"] = arguments.DeepClone(),
        }, ct).ConfigureAwait(false);
    }

    /// <summary>Starts and greets the server unless one is running.</summary>
    private async Task StartedAsync(CancellationToken ct)
    {
        await _starting.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            // A child counts as alive only while its reader task runs; once its output has ended,
            // the old child is disposed and a new one launched.
            if (_child is not null && _reading is { IsCompleted: false }) return;
            _child?.Dispose();
            var child = launcher.Start(launch, log);
            _child = child;
            // The reader must be running before initialize is sent, or the answer would never be
            // matched.
            _reading = Task.Run(() => ReadAsync(child));
            log($"[mcp] {launch.Id} started");
            try
            {
                await RequestAsync("initialize", new JsonObject
                {
                    ["protocolVersion"] = ProtocolVersion,
                    ["capabilities"] = new JsonObject(),
                    ["clientInfo"] = new JsonObject { ["name"] = "Cortex", ["version"] = "1.0" },
                }, ct).ConfigureAwait(false);
                await WriteAsync(new JsonObject { ["jsonrpc"] = "2.0", ["method"] = "notifications/initialized" }, ct).ConfigureAwait(false);
            }
            catch
            {
                // If the handshake fails, the child is dropped so the next call starts over
                // instead of reusing a half-initialized server.
                child.Dispose();
                _child = null;
                throw;
            }
        }
        finally
        {
            _starting.Release();
        }
    }

    private async Task<JsonObject> RequestAsync(string method, JsonObject parameters, CancellationToken ct)
    {
        // Ids count up from 1 per transport and are registered before writing, so an answer that
        // arrives quickly still finds its entry.
        var id = Interlocked.Increment(ref _nextId);
        // RunContinuationsAsynchronously keeps the awaiting caller's code from running on the
        // reader's thread inside TrySetResult.
        var answer = new TaskCompletionSource<JsonObject>(TaskCreationOptions.RunContinuationsAsynchronously);
        _pending[id] = answer;
        try
        {
            await WriteAsync(new JsonObject { ["jsonrpc"] = "2.0", ["id"] = id, ["method"] = method, ["params"] = parameters }, ct)
                .ConfigureAwait(false);
            var wait = timeout ?? DefaultTimeout;
            JsonObject message;
            try
            {
                // WaitAsync throws TimeoutException once the wait passes, 30 s by default, and
                // OperationCanceledException when ct fires; only the timeout is reworded.
                message = await answer.Task.WaitAsync(wait, ct).ConfigureAwait(false);
            }
            catch (TimeoutException)
            {
                throw new LocalMcpException($"{launch.Id} did not answer {method} within {wait.TotalSeconds:0} s.");
            }
            if (message["error"] is JsonObject error)
                throw new LocalMcpException($"{launch.Id} refused {method}: {error["message"]?.ToString()}");
            // A response without a result object yields an empty object rather than null.
            return message["result"] as JsonObject ?? new JsonObject();
        }
        finally
        {
            _pending.TryRemove(id, out _);
        }
    }

    private async Task WriteAsync(JsonObject message, CancellationToken ct)
    {
        // The newline ends the message; ToJsonString writes compact JSON, so the line holds no
        // other breaks.
        var bytes = Encoding.UTF8.GetBytes(message.ToJsonString() + "\n");
        await _writing.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            // The child is read inside the lock, so a missing child and a broken pipe both become
            // LocalMcpException.
            var input = (_child ?? throw new LocalMcpException($"{launch.Id} is not running.")).Input;
            await input.WriteAsync(bytes, ct).ConfigureAwait(false);
            await input.FlushAsync(ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is IOException or ObjectDisposedException)
        {
            throw new LocalMcpException($"{launch.Id} stopped taking requests.", e);
        }
        finally
        {
            _writing.Release();
        }
    }

    /// <summary>Reads the server's lines until its output ends: answers, its own requests, notifications.</summary>
    private async Task ReadAsync(LocalMcpChild child)
    {
        try
        {
            using var reader = new StreamReader(child.Output, Encoding.UTF8);
            while (await reader.ReadLineAsync().ConfigureAwait(false) is { } line)
            {
                // Blank lines and lines that are not a JSON object are skipped, the latter with a
                // log entry, so stray output does not stop the reader.
                if (line.Length == 0) continue;
                JsonObject? message;
                try
                {
                    message = JsonNode.Parse(line) as JsonObject;
                }
                catch (JsonException)
                {
                    message = null;
                }
                if (message is null)
                {
                    log($"[mcp] {launch.Id} wrote a line that is not a message");
                    continue;
                }

                if (message["method"] is null)
                {
                    // A response is matched by its numeric id; answers with unknown ids, such as
                    // one that arrives after a timeout removed its entry, are dropped.
                    if (message["id"] is JsonValue id && id.TryGetValue<long>(out var number) && _pending.TryGetValue(number, out var waiting))
                        waiting.TrySetResult(message);
                }
                else if (message["id"] is { } requestId)
                {
                    // The server's own request: a ping is answered, anything else is not offered.
                    var reply = message["method"]!.GetValue<string>() == "ping"
                        ? new JsonObject { ["jsonrpc"] = "2.0", ["id"] = requestId.DeepClone(), ["result"] = new JsonObject() }
                        : new JsonObject
                        {
                            ["jsonrpc"] = "2.0",
                            ["id"] = requestId.DeepClone(),
                            ["error"] = new JsonObject { ["code"] = -32601, ["message"] = "Method not found" },
                        };
                    // Written without cancellation, through the same lock as requests.
                    await WriteAsync(reply, CancellationToken.None).ConfigureAwait(false);
                }
                else
                {
                    notified?.Invoke(message);
                }
            }
        }
        catch (Exception e) when (e is IOException or ObjectDisposedException or LocalMcpException)
        {
            // The server went; the pending requests fail below.
        }
        // Reached when output ends or through one of the caught errors; failing every pending
        // request lets callers return at once instead of waiting out the timeout.
        log($"[mcp] {launch.Id} ended");
        foreach (var waiting in _pending.Values)
            waiting.TrySetException(new LocalMcpException($"{launch.Id} closed before it answered."));
    }

    public void Dispose() => _child?.Dispose();
}

using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// One model served by a llama.cpp server on 127.0.0.1: started on the first request from the files the
/// choice names at that moment, asked over HTTP, and let go once it has sat unused for the keep-warm time
/// and nobody holds it.
/// </summary>
public sealed class LlamaServer : IAsyncDisposable, ILocalModelEngine
{
    /// <summary>Longest a server may take to load its model before the request fails.</summary>
    public static readonly TimeSpan StartTimeout = TimeSpan.FromMinutes(2);

    /// <summary>How long a server stays loaded after its last request when the caller names no time.</summary>
    public static readonly TimeSpan DefaultKeepWarm = TimeSpan.FromMinutes(5);

    static readonly TimeSpan HealthEvery = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// The files of <paramref name="models"/>' active model, read each time the result is called: its build's
    /// server program, the model file, <see cref="LocalModelStore.DefaultContextTokens"/> of context, and the
    /// Vulkan flag when the build is the Vulkan one. The result returns null while no model is active.
    /// </summary>
    public static Func<LlamaFiles?> FilesFrom(LocalModelStore models) => () =>
        models.Active() is { } active
            ? new LlamaFiles(
                models.ServerPath(active.Runtime),
                models.ModelPath(active.Model),
                active.Model.ModelId,
                LocalModelStore.DefaultContextTokens,
                UseVulkan: active.Runtime.RuntimeFile.Contains("vulkan", StringComparison.OrdinalIgnoreCase))
            : null;

    readonly Func<LlamaFiles?> files;
    readonly ILlamaLauncher launcher;
    readonly HttpClient http;
    readonly bool ownsHttp;
    readonly TimeProvider time;
    readonly Action<string> log;
    readonly TimeSpan keepWarm;
    readonly SemaphoreSlim line = new(1, 1);
    readonly object gate = new();
    ILlamaProcess? process;
    Uri? address;
    string? loadedId;
    int holds;
    ITimer? idle;

    /// <summary>Serves what <paramref name="files"/> names when a request comes, started through
    /// <paramref name="launcher"/> and asked through <paramref name="http"/> (its own client when null).</summary>
    public LlamaServer(Func<LlamaFiles?> files, ILlamaLauncher launcher, HttpClient? http = null, TimeProvider? time = null,
        TimeSpan? keepWarm = null, Action<string>? log = null)
    {
        this.files = files;
        this.launcher = launcher;
        ownsHttp = http is null;
        // The caller's token bounds a request; a loading model may take longer than a default timeout.
        this.http = http ?? new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        this.time = time ?? TimeProvider.System;
        this.log = log ?? (_ => { });
        this.keepWarm = keepWarm ?? DefaultKeepWarm;
    }

    /// <summary>The model the server has loaded; null while none is.</summary>
    public string? ModelId
    {
        get { lock (gate) return loadedId; }
    }

    /// <summary>The loaded server's address; null while no model is loaded.</summary>
    public Uri? Address
    {
        get { lock (gate) return process is { HasExited: false } ? address : null; }
    }

    /// <summary>Whether there is a model to serve.</summary>
    public bool IsAvailable => files() is not null;

    /// <summary>Whether a server is up with its model loaded.</summary>
    public bool IsLoaded
    {
        get { lock (gate) return process is { HasExited: false } && address is not null; }
    }

    /// <summary>Whether a server is up with its model loaded.</summary>
    public bool IsRunning => IsLoaded;

    /// <summary>Whether a server has started and is still loading its model.</summary>
    public bool IsStarting
    {
        get { lock (gate) return process is { HasExited: false } && address is null; }
    }

    /// <summary>Starts the server and loads its model in the background, ahead of the first request.</summary>
    public void Prepare()
    {
        if (!IsAvailable)
            return;
        _ = Task.Run(async () =>
        {
            await line.WaitAsync().ConfigureAwait(false);
            try
            {
                await EnsureLoadedAsync(default).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                log($"[local-model] prepare outcome=failed reason={e.GetType().Name}");
            }
            finally
            {
                line.Release();
                RestartIdle();
            }
        });
    }

    /// <summary>Keeps the loaded server from being let go until the hold is disposed.</summary>
    public IDisposable Hold()
    {
        lock (gate)
        {
            holds++;
            idle?.Dispose();
            idle = null;
        }

        return new Release(this);
    }

    /// <summary>One chat completion of <paramref name="request"/> (OpenAI-style): the answer's text.</summary>
    public Task<string> CompleteAsync(JsonObject request, CancellationToken ct) =>
        SendAsync("v1/chat/completions", request, answer => answer["choices"]?[0]?["message"]?["content"]?.GetValue<string>(), ct);

    /// <summary>Reads <paramref name="prompt"/> into the server's prompt cache, generating nothing.</summary>
    public Task<string> CompleteAsync(string prompt, CancellationToken ct) =>
        SendAsync("completion", new JsonObject { ["prompt"] = prompt, ["n_predict"] = 0, ["cache_prompt"] = true },
            answer => answer["content"]?.GetValue<string>(), ct);

    /// <summary>Ends the server, so the next request starts one over the files as they then stand.</summary>
    public void Reset() => Stop();

    /// <summary>Ends the server now.</summary>
    public void Stop()
    {
        lock (gate)
        {
            if (process is null)
                return;
        }

        Drop();
        log("[local-model] server stopped");
    }

    /// <summary>Ends the server and lets go of the HTTP client it made.</summary>
    public ValueTask DisposeAsync()
    {
        Stop();
        lock (gate)
        {
            idle?.Dispose();
            idle = null;
        }

        if (ownsHttp)
            http.Dispose();
        return ValueTask.CompletedTask;
    }

    async Task<string> SendAsync(string path, JsonObject body, Func<JsonNode, string?> text, CancellationToken ct)
    {
        await line.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            var at = await EnsureLoadedAsync(ct).ConfigureAwait(false);
            using var content = new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json");
            using var response = await http.PostAsync(new Uri(at, path), content, ct).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            var answer = JsonNode.Parse(await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false))
                         ?? throw new InvalidOperationException("the local model server answered nothing");
            return text(answer) ?? "";
        }
        catch (HttpRequestException)
        {
            // The server died under the request: the next one starts a new server.
            bool gone;
            lock (gate)
                gone = process is { HasExited: true };
            if (gone)
                Drop();
            throw;
        }
        finally
        {
            line.Release();
            RestartIdle();
        }
    }

    /// <summary>The loaded server's address, starting one and waiting for its model first; called with the line held.</summary>
    async Task<Uri> EnsureLoadedAsync(CancellationToken ct)
    {
        lock (gate)
        {
            if (process is { HasExited: false } && address is not null)
                return address;
        }

        Drop();
        var chosen = files() ?? throw new InvalidOperationException("no local model is installed for this server");
        var port = FreePort();
        var at = new Uri($"http://127.0.0.1:{port}/");
        var started = launcher.Start(chosen, port);
        lock (gate)
            process = started;
        try
        {
            await UntilHealthyAsync(started, at, ct).ConfigureAwait(false);
        }
        catch
        {
            Drop();
            throw;
        }

        lock (gate)
        {
            // A reset while loading ended this server: the request fails rather than use it.
            if (!ReferenceEquals(process, started))
                throw new OperationCanceledException("the local model server was reset while loading");
            address = at;
            loadedId = chosen.ModelId;
        }

        log($"[local-model] loaded model={chosen.ModelId} port={port}");
        return at;
    }

    /// <summary>Waits for <c>/health</c> to answer 200, which llama-server does once its model is in.</summary>
    async Task UntilHealthyAsync(ILlamaProcess started, Uri at, CancellationToken ct)
    {
        var deadline = time.GetUtcNow() + StartTimeout;
        while (true)
        {
            if (started.HasExited)
                throw new InvalidOperationException("the local model server exited while loading");
            try
            {
                using var health = await http.GetAsync(new Uri(at, "health"), ct).ConfigureAwait(false);
                if (health.StatusCode == HttpStatusCode.OK)
                    return;
            }
            catch (HttpRequestException)
            {
                // Not listening yet.
            }

            if (time.GetUtcNow() > deadline)
                throw new TimeoutException("the local model server did not load in time");
            await Task.Delay(HealthEvery, time, ct).ConfigureAwait(false);
        }
    }

    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        try
        {
            return ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        finally
        {
            probe.Stop();
        }
    }

    void Drop()
    {
        ILlamaProcess? gone;
        lock (gate)
        {
            gone = process;
            process = null;
            address = null;
            loadedId = null;
        }

        gone?.Dispose();
    }

    void RestartIdle()
    {
        lock (gate)
        {
            idle?.Dispose();
            idle = holds > 0 || process is null
                ? null
                : time.CreateTimer(_ => { if (Volatile.Read(ref holds) == 0) Stop(); }, null, keepWarm, Timeout.InfiniteTimeSpan);
        }
    }

    sealed class Release(LlamaServer server) : IDisposable
    {
        int released;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref released, 1) == 1)
                return;
            lock (server.gate)
                server.holds--;
            server.RestartIdle();
        }
    }
}

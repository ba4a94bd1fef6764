using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>
/// One model served by a Windows ML host process: loaded on first use (or on <see cref="Prepare"/>),
/// asked one completion at a time, and let go once it has sat unused for the keep-warm time and
/// nobody holds it.
/// </summary>
public sealed class WindowsMlEngine : IAsyncDisposable, ILocalModelEngine
{
    private readonly Func<WindowsMlFiles?> files;
    private readonly IWindowsMlLauncher launcher;
    private readonly Func<bool> available;
    private readonly Action<string> log;
    private readonly TimeProvider time;
    private readonly Func<string?> prime;
    private readonly TimeSpan keepWarm;
    private readonly SemaphoreSlim line = new(1, 1);
    private readonly object gate = new();
    private IWindowsMlHost? host;
    private string? loadedId;
    private WindowsMlState state = WindowsMlState.Stopped;
    private int holds;
    private ITimer? idle;

    public WindowsMlEngine(Func<WindowsMlFiles?> files, IWindowsMlLauncher launcher, Func<bool> available,
        Action<string> log, TimeProvider? time, Func<string?> prime, TimeSpan keepWarm)
    {
        this.files = files;
        this.launcher = launcher;
        this.available = available;
        this.log = log;
        this.time = time ?? TimeProvider.System;
        this.prime = prime;
        this.keepWarm = keepWarm;
    }

    /// <summary>The build the host has loaded; null while none is.</summary>
    public string? ModelId
    {
        get { lock (gate) return loadedId; }
    }

    public WindowsMlState State
    {
        get { lock (gate) return state; }
    }

    public bool IsLoaded => State == WindowsMlState.Loaded;

    /// <summary>Whether the switch allows it and a build is installed.</summary>
    public bool IsAvailable => available() && files() is not null;

    /// <summary>Keeps the loaded host from being let go until the hold is disposed.</summary>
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

    /// <summary>Starts loading now, in the background, rather than at the next request.</summary>
    public void Prepare() => _ = Task.Run(async () =>
    {
        try
        {
            await line.WaitAsync().ConfigureAwait(false);
            try
            {
                EnsureLoaded();
            }
            finally
            {
                line.Release();
            }
            RestartIdle();
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[winml] prepare failed error=" + error.GetType().Name);
        }
    });

    /// <summary>One completion from the chosen build: its text.</summary>
    public async Task<string> CompleteAsync(JsonObject request, CancellationToken ct)
    {
        await line.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            var running = EnsureLoaded();
            await running.Input.WriteLineAsync(WindowsMlWire.Complete(request).AsMemory(), ct).ConfigureAwait(false);
            await running.Input.FlushAsync(ct).ConfigureAwait(false);
            var answer = await running.Output.ReadLineAsync(ct).ConfigureAwait(false);
            return WindowsMlWire.Read(answer) ?? "";
        }
        catch (IOException)
        {
            // The host died: the next request starts a new one.
            Drop();
            throw;
        }
        finally
        {
            line.Release();
            RestartIdle();
        }
    }

    /// <summary>Lets the host go, for a change of build.</summary>
    public void Reset() => Stop();

    /// <summary>Winds the host down now.</summary>
    public void Stop()
    {
        lock (gate)
        {
            if (host is null)
                return;
            state = WindowsMlState.Stopping;
        }
        Drop();
        log("[winml] host stopped");
    }

    public ValueTask DisposeAsync()
    {
        Stop();
        lock (gate)
        {
            idle?.Dispose();
            idle = null;
        }
        return ValueTask.CompletedTask;
    }

    /// <summary>Starts a host just to ask it one thing (whether it can reach its accelerator); true when it answered yes.</summary>
    public static async Task<bool> ProbeAsync(IWindowsMlLauncher launcher, Action<string> log, CancellationToken ct, string op)
    {
        try
        {
            using var probe = launcher.Start(log);
            await probe.Input.WriteLineAsync(WindowsMlWire.Probe(op).AsMemory(), ct).ConfigureAwait(false);
            await probe.Input.FlushAsync(ct).ConfigureAwait(false);
            WindowsMlWire.Read(await probe.Output.ReadLineAsync(ct).ConfigureAwait(false));
            return true;
        }
        catch (Exception error) when (error is IOException or InvalidOperationException or System.Text.Json.JsonException)
        {
            log($"[winml] probe op={op} outcome=failed error={error.GetType().Name}");
            return false;
        }
    }

    /// <summary>The loaded host, starting and loading one first; called with the line held.</summary>
    private IWindowsMlHost EnsureLoaded()
    {
        lock (gate)
        {
            if (host is { HasExited: false } && state == WindowsMlState.Loaded)
                return host;
        }
        Drop();
        if (!available() || files() is not { } chosen)
            throw new InvalidOperationException("no Windows ML build is chosen and installed");
        lock (gate)
            state = WindowsMlState.Starting;
        var started = launcher.Start(log);
        try
        {
            started.Input.WriteLine(WindowsMlWire.Load(chosen.Folder, prime()));
            started.Input.Flush();
            WindowsMlWire.Read(started.Output.ReadLine());
        }
        catch
        {
            started.Dispose();
            lock (gate)
                state = WindowsMlState.Stopped;
            throw;
        }
        lock (gate)
        {
            host = started;
            loadedId = chosen.Variant.Id;
            state = WindowsMlState.Loaded;
        }
        log($"[winml] loaded model={chosen.Variant.Id} device={chosen.Variant.Device.ToString().ToLowerInvariant()}");
        return started;
    }

    private void Drop()
    {
        IWindowsMlHost? gone;
        lock (gate)
        {
            gone = host;
            host = null;
            loadedId = null;
            state = WindowsMlState.Stopped;
        }
        gone?.Dispose();
    }

    private void RestartIdle()
    {
        lock (gate)
        {
            idle?.Dispose();
            idle = holds > 0 || host is null
                ? null
                : time.CreateTimer(_ => { if (Volatile.Read(ref holds) == 0) Stop(); }, null, keepWarm, Timeout.InfiniteTimeSpan);
        }
    }

    private sealed class Release(WindowsMlEngine engine) : IDisposable
    {
        private int released;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref released, 1) == 1)
                return;
            lock (engine.gate)
                engine.holds--;
            engine.RestartIdle();
        }
    }
}

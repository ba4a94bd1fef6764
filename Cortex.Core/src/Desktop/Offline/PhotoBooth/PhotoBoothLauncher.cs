namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Starts the booth's llama.cpp server through another launcher: with a folder for saved prompt
/// slots (unless <see cref="SlotsOff"/>), telling <c>started</c> of each new process, and noting
/// whether the last one died on its own rather than being ended.
/// </summary>
public sealed class PhotoBoothLauncher(ILlamaLauncher inner, Action<ILlamaProcess> started, string slots) : ILlamaLauncher
{
    private readonly object gate = new();
    private Watched? last;

    /// <summary>Start the next server without the slot folder (after a failed start with it).</summary>
    public bool SlotsOff { get; set; }

    /// <summary>Whether the last server this started ended by itself, not by being let go.</summary>
    public bool Died
    {
        get { lock (gate) return last is { Ended: false, Inner.HasExited: true }; }
    }

    public ILlamaProcess Start(LlamaFiles files, int port)
    {
        var extra = files.Extra.ToList();
        if (!SlotsOff)
        {
            Directory.CreateDirectory(slots);
            extra.AddRange(["--slot-save-path", slots]);
        }
        var process = new Watched(inner.Start(files with { Extra = extra }, port));
        lock (gate) last = process;
        started(process);
        return process;
    }

    /// <summary>
    /// Brings a server that died back into service: when allowed and the last server died, the
    /// next start goes without slots and the server is reset so it starts afresh. True when it did.
    /// </summary>
    public static bool Revive(LlamaServer server, PhotoBoothLauncher? launcher, bool allowed)
    {
        if (!allowed || launcher is null || !launcher.Died || server.IsStarting || server.IsLoaded)
            return false;
        launcher.SlotsOff = true;
        lock (launcher.gate) launcher.last = null;
        server.Reset();
        return true;
    }

    private sealed class Watched(ILlamaProcess inner) : ILlamaProcess
    {
        public ILlamaProcess Inner => inner;

        public bool Ended { get; private set; }

        public int Id => inner.Id;

        public bool HasExited => inner.HasExited;

        public void Dispose()
        {
            Ended = true;
            inner.Dispose();
        }
    }
}

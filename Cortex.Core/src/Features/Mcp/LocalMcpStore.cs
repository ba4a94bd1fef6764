using Cortex.Core.Features.Mcp.Coding;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// What the local coding servers hold: the servers and their status, the actions waiting on the
/// person, and the coding sessions they run. The relay feeds it; the person's decisions and stops
/// go back out through <see cref="Decided"/> and <see cref="StopRequested"/>.
/// </summary>
public sealed class LocalMcpStore : IDisposable
{
    private readonly object _gate = new();
    private List<LocalMcpJob> _jobs = [];
    private List<CodingSession> _sessions = [];
    private IReadOnlyList<LocalMcpServerState> _servers = [];

    /// <summary>Raised after the jobs change, from the relay's thread.</summary>
    public event Action? Changed;

    /// <summary>Raised after the servers or sessions change.</summary>
    public event Action? SessionsChanged;

    /// <summary>A job decided: its id and whether it was approved.</summary>
    public event Action<string, bool>? Decided;

    /// <summary>A session the person asked to stop.</summary>
    public event Action<string>? StopRequested;

    public IReadOnlyList<LocalMcpJob> Jobs
    {
        get { lock (_gate) return _jobs; }
    }

    public IReadOnlyList<CodingSession> Sessions
    {
        get { lock (_gate) return _sessions; }
    }

    public IReadOnlyList<LocalMcpServerState> Servers
    {
        get { lock (_gate) return _servers; }
    }

    /// <summary>
    /// The coding agents the local servers run ("claude_code", "codex"), each once, in
    /// <see cref="LocalMcpProjectAgents.All"/> order: what the agent is told it can hand coding to.
    /// </summary>
    public IReadOnlyList<string> CodingAgentMarkers
    {
        get
        {
            var servers = Servers;
            return [.. LocalMcpProjectAgents.All
                .Where(agent => servers.Any(server => LocalMcpProjectAgents.Runs(agent, server.Config)))
                .Select(agent => agent == LocalMcpProjectAgent.ClaudeCode ? "claude_code" : "codex")];
        }
    }

    /// <summary>Holds a job a server asked for, replacing one with the same id.</summary>
    public void Ask(LocalMcpJob job)
    {
        lock (_gate) _jobs = [.. _jobs.Where(held => held.Id != job.Id), job];
        Changed?.Invoke();
    }

    /// <summary>The person's answer to a pending job; anything else is left as it is.</summary>
    public void Decide(string id, bool approve)
    {
        lock (_gate)
        {
            var at = _jobs.FindIndex(job => job.Id == id && job.Status == "pending");
            if (at < 0) return;
            var next = new List<LocalMcpJob>(_jobs);
            next[at] = next[at] with { Status = approve ? "approved" : "denied" };
            _jobs = next;
        }
        Decided?.Invoke(id, approve);
        Changed?.Invoke();
    }

    /// <summary>Takes the servers as they now stand.</summary>
    public void UpdateServers(IReadOnlyList<LocalMcpServerState> servers)
    {
        lock (_gate) _servers = servers;
        SessionsChanged?.Invoke();
    }

    /// <summary>Takes a session a server reported, replacing the one with the same id.</summary>
    public void Report(CodingSession session)
    {
        lock (_gate) _sessions = [.. _sessions.Where(held => held.Id != session.Id), session];
        SessionsChanged?.Invoke();
    }

    /// <summary>The latest session started at or after <paramref name="since"/>, if any.</summary>
    public CodingSession? LatestSession(DateTimeOffset since)
    {
        lock (_gate)
            return _sessions.Where(session => session.StartedAt >= since).MaxBy(session => session.StartedAt);
    }

    /// <summary>Asks for a session to stop and lets it go.</summary>
    public void StopSession(string id)
    {
        bool had;
        lock (_gate)
        {
            had = _sessions.Any(session => session.Id == id);
            _sessions = [.. _sessions.Where(session => session.Id != id)];
        }
        if (!had) return;
        StopRequested?.Invoke(id);
        SessionsChanged?.Invoke();
    }

    public void Dispose()
    {
        Changed = null;
        SessionsChanged = null;
    }
}

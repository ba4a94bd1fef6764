using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.Privacy;
using Cortex.Wire.Desktop;
using ModelContextProtocol;
using ModelContextProtocol.Client;
using ModelContextProtocol.Protocol;

namespace Cortex.Core.Desktop.Relay;

/// <summary>
/// The relay between the account's MCP reaches and this computer's local MCP servers: the servers the
/// person allowed are saved, started (and started again at sign-in), or reached at their localhost
/// address, and asked for their tools; the
/// store shows which run; each call of one of their tools waits in the store for the person's answer;
/// and the coding agents they run take coding sessions. It lives as long as the services do;
/// disposing it stops every server and session for good.
/// </summary>
public sealed class LocalMcpRelay : IDisposable
{
    /// <summary>The servers the person allowed, saved as JSON.</summary>
    public const string ServersKey = "local_mcp.servers";

    private readonly LocalMcpStore _store;
    private readonly IUserSettings _settings;
    private readonly string _home;
    private readonly Action<string> _log;
    private readonly ILocalMcpLauncher _launcher = new UnsandboxedLaunch();
    private readonly object _gate = new();
    private readonly Dictionary<string, Running> _running = new(StringComparer.Ordinal);
    private readonly Dictionary<string, LocalMcpChild> _sessions = new(StringComparer.Ordinal);
    private readonly CancellationTokenSource _open = new();

    /// <summary>Servers keep their own home folders under <paramref name="home"/>.</summary>
    public LocalMcpRelay(LocalMcpStore store, IUserSettings settings, string home, Action<string> log)
    {
        _store = store;
        _settings = settings;
        _home = home;
        _log = log;
        _store.StopRequested += EndSession;
        Publish();
    }

    /// <summary>The servers the person allowed, in the order they were added.</summary>
    public IReadOnlyList<LocalMcpServerConfig> Allowed =>
        _settings.Get(ServersKey) is { } saved ? JsonSerializer.Deserialize<LocalMcpServerConfig[]>(saved) ?? [] : [];

    /// <summary>
    /// Saves the server as the person allowed it, in place of <paramref name="replacing"/> when one is
    /// edited, and starts it. More than <see cref="LocalMcpRelayLimits.ServersMax"/> servers or an address
    /// off this computer throws <see cref="LocalMcpException"/> before anything is saved; so does a server
    /// that does not start and list its tools, which stays saved, stopped.
    /// </summary>
    public async Task AllowAsync(LocalMcpServerConfig config, LocalMcpServerConfig? replacing, CancellationToken ct)
    {
        var others = Allowed.Where(held => held.Command != config.Command && held.Command != replacing?.Command).ToList();
        if (others.Count >= LocalMcpRelayLimits.ServersMax)
            throw new LocalMcpException($"Up to {LocalMcpRelayLimits.ServersMax} local servers.");
        if (config.Address() is { IsLoopback: false })
            throw new LocalMcpException("Only servers on this computer (localhost) can be added by URL.");
        if (replacing is not null) Stop(replacing.Command);
        Stop(config.Command);
        Save([.. others, config]);
        await StartAsync(config, ct).ConfigureAwait(false);
    }

    /// <summary>Starts every allowed server that is not running (at sign-in); one that fails is logged and stays stopped.</summary>
    public async Task StartAllowedAsync()
    {
        foreach (var config in Allowed)
        {
            bool running;
            lock (_gate) running = _running.ContainsKey(config.Command);
            if (running) continue;
            try
            {
                await StartAsync(config, _open.Token).ConfigureAwait(false);
            }
            catch (Exception e) when (e is LocalMcpException or OperationCanceledException)
            {
                _log($"[mcp] {Label(config)} did not start: {e.Message}");
            }
        }
    }

    /// <summary>Starts an allowed server if it is stopped.</summary>
    public Task StartAsync(LocalMcpServerConfig config) => StartAsync(config, _open.Token);

    /// <summary>Ends the server's process; it stays allowed.</summary>
    public void Stop(string command)
    {
        Running? server;
        lock (_gate)
            if (!_running.Remove(command, out server)) return;
        server.Stop();
        Publish();
    }

    /// <summary>Ends the server's process and forgets it: it starts again only once allowed again.</summary>
    public void Remove(string command)
    {
        Stop(command);
        Save([.. Allowed.Where(held => held.Command != command)]);
    }

    /// <summary>Ends every server's process (at sign-out); they stay allowed.</summary>
    public void StopAll()
    {
        string[] commands;
        lock (_gate) commands = [.. _running.Keys];
        foreach (var command in commands) Stop(command);
    }

    /// <summary>The names of the running servers' tools, each once.</summary>
    public IReadOnlyList<string> ToolNames
    {
        get
        {
            lock (_gate)
                return [.. _running.Values.SelectMany(server => server.Tools.OfType<JsonObject>())
                    .Select(tool => tool["name"]!.GetValue<string>()).Distinct(StringComparer.Ordinal)];
        }
    }

    /// <summary>
    /// Calls a running server's tool once the person allows it (at once with "always allow" saved): the
    /// action waits in the store until it is decided or runs out. A refused or expired action answers
    /// an error result; a tool no running server offers throws <see cref="LocalMcpException"/>.
    /// </summary>
    public async Task<JsonObject> CallAsync(string tool, JsonObject arguments, CancellationToken ct)
    {
        string? command = null;
        Running? server = null;
        JsonObject? entry = null;
        lock (_gate)
            foreach (var (held, running) in _running)
                if (running.Tools.OfType<JsonObject>().FirstOrDefault(offered => offered["name"]?.GetValue<string>() == tool) is { } found)
                {
                    (command, server, entry) = (held, running, found);
                    break;
                }
        if (server is null || entry is null || command is null)
            throw new LocalMcpException($"No local server offers {tool}.");

        var text = arguments.ToJsonString();
        var job = new LocalMcpJob(Guid.NewGuid().ToString("N"), Label(command), tool,
            text.Length > LocalMcpRelayLimits.ArgumentsMaxChars ? text[..LocalMcpRelayLimits.ArgumentsMaxChars] : text,
            DateTimeOffset.UtcNow + LocalMcpRelayLimits.ApprovalTtlMax);
        if (!LocalMcpApproval.AlwaysAllows(_settings) && !await ApprovedAsync(job, ct).ConfigureAwait(false))
            return new JsonObject
            {
                ["isError"] = true,
                ["content"] = new JsonArray(new JsonObject { ["type"] = "text", ["text"] = "The person did not allow this action." }),
            };
        return await server.Call(entry, arguments, ct).ConfigureAwait(false);
    }

    /// <summary>
    /// Runs the coding agent of a running server in its project folder (the one named, or its first) on
    /// the prompt, and reports the session into the store with the agent's output as its trace until it
    /// ends or the person stops it. Null when no running server runs a coding agent there.
    /// </summary>
    public CodingSession? StartCoding(string prompt, string? project)
    {
        var servers = _store.Servers.Where(server => server.Status == LocalMcpStatus.Running);
        var (config, agent, folder) = servers
            .SelectMany(server => LocalMcpProjectAgents.All.Where(agent => LocalMcpProjectAgents.Runs(agent, server.Config))
                .SelectMany(agent => server.Config.Folders.Select(folder => (server.Config, agent, folder))))
            .FirstOrDefault(held => project is null
                || string.Equals(Path.GetFileName(held.folder.TrimEnd('/', '\\')), project, StringComparison.OrdinalIgnoreCase));
        if (config is null) return null;

        var session = new CodingSession
        {
            Id = Guid.NewGuid().ToString("N"),
            Folder = folder,
            Prompt = prompt,
            StartedAt = DateTimeOffset.UtcNow,
            ServerLabel = LocalMcpProjectAgents.Name(agent),
            Status = CodingSessionStatus.Running,
        };
        string[] args = agent == LocalMcpProjectAgent.ClaudeCode
            ? ["-p", prompt, "--output-format", "stream-json", "--verbose"]
            : ["exec", "--json", prompt];
        var child = _launcher.Start(new LocalMcpLaunch(session.Id, LocalMcpServerConfig.Words(config.Command)[0], args, folder,
            new Dictionary<string, string>(), config.Sandbox, Home(config.Command), config.Folders, []), _log);
        lock (_gate) _sessions[session.Id] = child;
        _store.Report(session);
        _ = Task.Run(() => FollowAsync(session, child));
        return session;
    }

    private async Task FollowAsync(CodingSession session, LocalMcpChild child)
    {
        child.Input.Dispose();
        try
        {
            using var output = new StreamReader(child.Output, Encoding.UTF8);
            while (await output.ReadLineAsync().ConfigureAwait(false) is { } line)
            {
                bool held;
                lock (_gate)
                {
                    held = _sessions.ContainsKey(session.Id);
                    if (held)
                    {
                        session.Trace.Apply(line);
                        session.Summary = session.Trace.Said;
                    }
                }
                if (held) _store.Report(session);
            }
        }
        catch (Exception e) when (e is IOException or ObjectDisposedException)
        {
            // The agent was stopped.
        }
        lock (_gate)
            if (!_sessions.Remove(session.Id)) return;
        session.Status = CodingSessionStatus.Ended;
        child.Dispose();
        _store.Report(session);
    }

    /// <summary>The person stopped a session: its agent's process ends; what it changed stays.</summary>
    private void EndSession(string id)
    {
        LocalMcpChild? child;
        lock (_gate)
            if (!_sessions.Remove(id, out child)) return;
        child.Dispose();
    }

    private async Task<bool> ApprovedAsync(LocalMcpJob job, CancellationToken ct)
    {
        var decided = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        void Decided(string id, bool approve)
        {
            if (id == job.Id) decided.TrySetResult(approve);
        }
        _store.Decided += Decided;
        try
        {
            _store.Ask(job);
            return await decided.Task.WaitAsync(job.ExpiresAt - DateTimeOffset.UtcNow, ct).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            return false;
        }
        finally
        {
            _store.Decided -= Decided;
        }
    }

    private async Task StartAsync(LocalMcpServerConfig config, CancellationToken ct)
    {
        var server = config.Address() is { } url ? await ConnectAsync(url, ct).ConfigureAwait(false) : await LaunchAsync(config, ct).ConfigureAwait(false);
        lock (_gate)
        {
            if (_running.Remove(config.Command, out var earlier)) earlier.Stop();
            _running[config.Command] = server;
        }
        _log($"[mcp] {Label(config)} runs with {server.Tools.Count} tools");
        Publish();
    }

    /// <summary>Starts the server's command as the slides server is started, over its standard streams.</summary>
    private async Task<Running> LaunchAsync(LocalMcpServerConfig config, CancellationToken ct)
    {
        var words = LocalMcpServerConfig.Words(config.Command);
        if (words.Count == 0) throw new LocalMcpException("The command is empty.");
        var home = Home(config.Command);
        var launch = new LocalMcpLaunch(Label(config.Command), words[0], [.. words.Skip(1)],
            config.Folders.FirstOrDefault(Directory.Exists) ?? home, new Dictionary<string, string>(), config.Sandbox, home,
            config.Folders, []);
        Directory.CreateDirectory(home);
        var transport = new StdioMcpTransport(launch, _launcher, _log, null, null);
        try
        {
            return new Running(await transport.DiscoverAsync(ct).ConfigureAwait(false), transport.CallAsync, transport.Dispose);
        }
        catch
        {
            transport.Dispose();
            throw;
        }
    }

    /// <summary>Reaches a server already running on this computer at its Streamable HTTP address.</summary>
    private static async Task<Running> ConnectAsync(Uri url, CancellationToken ct)
    {
        McpClient client;
        JsonArray tools;
        try
        {
            client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions
            {
                Endpoint = url,
                TransportMode = HttpTransportMode.StreamableHttp,
            }), cancellationToken: ct).ConfigureAwait(false);
            var listed = await client.ListToolsAsync(cancellationToken: ct).ConfigureAwait(false);
            tools = new JsonArray([.. listed.Select(tool => JsonSerializer.SerializeToNode(tool.ProtocolTool, McpJsonUtilities.DefaultOptions))]);
        }
        catch (Exception e) when (e is HttpRequestException or McpException or IOException)
        {
            throw new LocalMcpException($"{url} did not answer: {e.Message}", e);
        }
        return new Running(tools, async (tool, arguments, token) =>
        {
            var result = await client.CallToolAsync(new CallToolRequestParams
            {
                Name = tool["name"]!.GetValue<string>(),
                Arguments = arguments.Deserialize<Dictionary<string, JsonElement>>(),
            }, token).ConfigureAwait(false);
            return JsonSerializer.SerializeToNode(result, McpJsonUtilities.DefaultOptions)!.AsObject();
        }, () => _ = client.DisposeAsync().AsTask());
    }

    /// <summary>A running server: its tools (each a tools/list entry), how to call one, and how to stop it.</summary>
    private sealed record Running(JsonArray Tools, Func<JsonObject, JsonObject, CancellationToken, Task<JsonObject>> Call, Action Stop);

    private void Save(IReadOnlyList<LocalMcpServerConfig> servers)
    {
        _settings.Set(ServersKey, JsonSerializer.Serialize(servers));
        Publish();
    }

    /// <summary>Tells the store each allowed server and whether it runs.</summary>
    private void Publish()
    {
        var allowed = Allowed;
        LocalMcpServerState[] servers;
        lock (_gate)
            servers = [.. allowed.Select(config => new LocalMcpServerState(config,
                _running.ContainsKey(config.Command) ? LocalMcpStatus.Running : LocalMcpStatus.Stopped))];
        _store.UpdateServers(servers);
    }

    private static string Label(LocalMcpServerConfig config) => Label(config.Command);

    private static string Label(string command) =>
        command.Length > LocalMcpRelayLimits.ServerLabelMax ? command[..LocalMcpRelayLimits.ServerLabelMax] : command;

    /// <summary>The server's own home folder, named by its command line.</summary>
    private string Home(string command) =>
        Path.Combine(_home, Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(command)))[..16].ToLowerInvariant());

    public void Dispose()
    {
        if (_open.IsCancellationRequested) return;
        _open.Cancel();
        _store.StopRequested -= EndSession;
        StopAll();
        string[] sessions;
        lock (_gate) sessions = [.. _sessions.Keys];
        foreach (var id in sessions) EndSession(id);
    }
}

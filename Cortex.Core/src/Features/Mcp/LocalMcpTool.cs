/*
 * One class serves two agent tools, chosen by the name passed in. Status reports the local MCP
 * servers and whether each runs, the actions waiting on the person with their expiry, and the
 * coding sessions. Decide hands an approve-or-deny answer for one waiting action to the announcer.
 * Both return JSON text, errors included, rather than throwing for bad arguments.
 */
using System.Text.Json;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// The agent's tools over this PC's local coding servers: "local_mcp_status" tells what runs and
/// what waits on the person; "local_mcp_decide" passes on the person's answer to an action waiting.
/// </summary>
public sealed class LocalMcpTool : IClientTool
{
    public const string StatusName = "local_mcp_status";
    public const string DecideName = "local_mcp_decide";

    /// <summary>Every name a local MCP tool answers to.</summary>
    public static readonly IReadOnlyList<string> Names = [StatusName, DecideName];

    private readonly LocalMcpStore _store;
    private readonly LocalMcpJobAnnouncer _call;

    public LocalMcpTool(string name, LocalMcpStore store, LocalMcpJobAnnouncer call)
    {
        // Only the two listed names are accepted, so ExecuteAsync can treat any name other than
        // status as decide.
        if (!Names.Contains(name)) throw new ArgumentException($"no local MCP tool is called {name}", nameof(name));
        Name = name;
        _store = store;
        _call = call;
    }

    public string Name { get; }

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct) =>
        Task.FromResult(Name == StatusName ? Status() : Decide(argumentsJson));

    private string Status() => JsonSerializer.Serialize(new
    {
        servers = _store.Servers.Select(server => new
        {
            command = server.Config.Command,
            folders = server.Config.Folders,
            running = server.Status == LocalMcpStatus.Running,
        }),
        waiting = _call.Waiting().Select(job => new
        {
            id = job.Id,
            server = job.ServerLabel,
            tool = job.Tool,
            arguments = job.Arguments,
            expires_at = job.ExpiresAt,
        }),
        sessions = _store.Sessions.Select(session => new
        {
            id = session.Id,
            agent = session.ServerLabel,
            project = session.FolderName,
            status = session.Status == Coding.CodingSessionStatus.Running ? "running" : "ended",
        }),
    });

    private string Decide(string argumentsJson)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var root = arguments.RootElement;
        // Both arguments must be present with the right JSON kinds: id a string, approve a literal
        // true or false; a quoted "true" or a number gets an error object back. Text that is not
        // JSON still throws from Parse.
        if (!root.TryGetProperty("id", out var id) || id.ValueKind != JsonValueKind.String
            || !root.TryGetProperty("approve", out var approve) || approve.ValueKind is not (JsonValueKind.True or JsonValueKind.False))
        {
            return JsonSerializer.Serialize(new { error = "id (text) and approve (true or false) are required" });
        }
        // A false result from Decide, meaning the id matched no waiting action, becomes an error;
        // otherwise the id and decision are echoed back.
        return _call.Decide(id.GetString()!, approve.GetBoolean())
            ? JsonSerializer.Serialize(new { id = id.GetString(), approved = approve.GetBoolean() })
            : JsonSerializer.Serialize(new { error = "no such action waits" });
    }
}

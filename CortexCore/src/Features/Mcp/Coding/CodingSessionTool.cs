using System.Text.Json;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>
/// The agent's "coding_session" tool over one coding session on this PC: "read" tells what it is
/// doing (its plan and the files it changes), "stop" asks it to stop. Nothing is stopped once the
/// call has ended.
/// </summary>
public sealed class CodingSessionTool(LocalMcpStore store, LocalMcpJobAnnouncer call) : IClientTool
{
    public const string ToolName = "coding_session";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var root = arguments.RootElement;
        var id = Text(root, "id");
        var action = Text(root, "action") ?? "read";
        var session = id is null
            ? store.Sessions.MaxBy(held => held.StartedAt)
            : store.Sessions.FirstOrDefault(held => held.Id == id);
        if (session is null)
            return Answer(new { error = "no such coding session" });

        switch (action)
        {
            case "read":
                return Answer(new
                {
                    id = session.Id,
                    agent = session.ServerLabel,
                    project = session.FolderName,
                    prompt = session.Prompt,
                    started = session.StartedAt,
                    status = session.Status == CodingSessionStatus.Running ? "running" : "ended",
                    summary = session.Summary,
                    plan = session.Trace.Todos.Select(todo => new { todo.Content, todo.Status }),
                    files = session.Trace.Edits.Select(edit => edit.FilePath).Distinct(),
                });
            case "stop":
                if (call.CallEnded.IsCancellationRequested)
                    return Answer(new { error = "the call has ended" });
                store.StopSession(session.Id);
                return Answer(new { id = session.Id, stopped = true });
            default:
                return Answer(new { error = "action must be read or stop" });
        }
    }

    private static string? Text(JsonElement root, string name) =>
        root.ValueKind == JsonValueKind.Object && root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    private static Task<string> Answer(object answer) => Task.FromResult(JsonSerializer.Serialize(answer));
}

using System.Text.Json;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>
/// The agent's "coding_session" tool over the coding sessions on this PC: "start" runs a coding agent on
/// a prompt in a project folder (<paramref name="start"/>: the prompt and the project's name, or null),
/// "read" tells what one is doing (its plan and the files it changes), "stop" asks it to stop. Nothing
/// is started or stopped once the call has ended.
/// </summary>
public sealed class CodingSessionTool(LocalMcpStore store, LocalMcpJobAnnouncer call,
    Func<string, string?, CodingSession?>? start = null) : IClientTool
{
    public const string ToolName = "coding_session";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var root = arguments.RootElement;
        var id = Text(root, "id");
        var action = Text(root, "action") ?? "read";
        if (action == "start")
        {
            if (call.CallEnded.IsCancellationRequested)
                return Answer(new { error = "the call has ended" });
            if (Text(root, "prompt") is not { Length: > 0 } prompt)
                return Answer(new { error = "prompt (text) is required" });
            return start?.Invoke(prompt, Text(root, "project")) is { } started
                ? Answer(new { id = started.Id, agent = started.ServerLabel, project = started.FolderName, status = "running" })
                : Answer(new { error = "no coding agent runs in that project" });
        }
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
                return Answer(new { error = "action must be start, read or stop" });
        }
    }

    private static string? Text(JsonElement root, string name) =>
        root.ValueKind == JsonValueKind.Object && root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    private static Task<string> Answer(object answer) => Task.FromResult(JsonSerializer.Serialize(answer));
}

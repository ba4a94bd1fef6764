using System.Text.Json;

namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>One item of a coding agent's to-do plan, with its status ("pending", "in_progress", "completed").</summary>
public sealed record CodingTodo(string Content, string Status);

/// <summary>One file the agent set out to change, under its tool call's id; done once the result came back.</summary>
public sealed record CodingEdit(string Id, string Tool, string FilePath, bool Done);

/// <summary>
/// What a coding agent's stream-json output says it is doing: its latest to-do plan, the files
/// it edits and what it last said of its work. Lines are applied in the order the agent wrote them; lines that are not JSON, or
/// say nothing of these, change nothing.
/// </summary>
public sealed class CodingTrace
{
    private static readonly HashSet<string> EditTools = new(StringComparer.Ordinal) { "Edit", "MultiEdit", "Write" };

    private readonly List<CodingEdit> _edits = [];

    /// <summary>The agent's latest to-do plan.</summary>
    public IReadOnlyList<CodingTodo> Todos { get; private set; } = [];

    /// <summary>The file edits, in the order the agent made them: a copy taken as each line is applied (the relay
    /// applies each under its lock), so a reader never walks the list the agent's next line adds to.</summary>
    public IReadOnlyList<CodingEdit> Edits { get; private set; } = [];

    /// <summary>What the agent last reported of its work: its output's latest text, or its final result; null before any.</summary>
    public string? Said { get; private set; }

    /// <summary>Takes in one line of the agent's output.</summary>
    public void Apply(string line)
    {
        JsonDocument document;
        try
        {
            document = JsonDocument.Parse(line);
        }
        catch (JsonException)
        {
            return;
        }

        using (document)
        {
            var root = document.RootElement;
            if (Text(root, "type") == "result" && Text(root, "result") is { Length: > 0 } result) Said = result;
            if (root.ValueKind != JsonValueKind.Object
                || !root.TryGetProperty("message", out var message) || message.ValueKind != JsonValueKind.Object
                || !message.TryGetProperty("content", out var content) || content.ValueKind != JsonValueKind.Array)
            {
                return;
            }

            foreach (var part in content.EnumerateArray())
            {
                switch (Text(part, "type"))
                {
                    case "tool_use":
                        Use(part);
                        break;
                    case "text" when Text(part, "text") is { Length: > 0 } text:
                        Said = text;
                        break;
                    case "tool_result" when Text(part, "tool_use_id") is { } id:
                        var at = _edits.FindIndex(edit => edit.Id == id);
                        if (at >= 0) _edits[at] = _edits[at] with { Done = true };
                        break;
                }
            }
            Edits = [.. _edits];
        }
    }

    private void Use(JsonElement part)
    {
        var name = Text(part, "name");
        if (!part.TryGetProperty("input", out var input) || input.ValueKind != JsonValueKind.Object) return;
        if (name == "TodoWrite" && input.TryGetProperty("todos", out var todos) && todos.ValueKind == JsonValueKind.Array)
        {
            Todos = todos.EnumerateArray()
                .Select(todo => new CodingTodo(Text(todo, "content") ?? "", Text(todo, "status") ?? "pending"))
                .ToArray();
        }
        else if (name is not null && EditTools.Contains(name) && Text(input, "file_path") is { } path)
        {
            _edits.Add(new CodingEdit(Text(part, "id") ?? "", name, path, false));
        }
    }

    private static string? Text(JsonElement element, string name) =>
        element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;
}

using System.Text.Json.Nodes;

namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>
/// The lines between the app and its Windows ML host: each request one JSON object with an
/// <c>op</c>, each answer one JSON object with <c>ok</c> and, on failure, <c>error</c>.
/// </summary>
public static class WindowsMlWire
{
    public static string Load(string folder, string? prime) =>
        new JsonObject { ["op"] = "load", ["folder"] = folder, ["prime"] = prime }.ToJsonString();

    public static string Complete(JsonObject request) =>
        new JsonObject { ["op"] = "complete", ["request"] = request.DeepClone() }.ToJsonString();

    public static string Probe(string op) => new JsonObject { ["op"] = op }.ToJsonString();

    public static string Answer(string? text) => new JsonObject { ["ok"] = true, ["text"] = text }.ToJsonString();

    public static string Failure(string error) => new JsonObject { ["ok"] = false, ["error"] = error }.ToJsonString();

    /// <summary>The answer's text; throws with the host's error when it failed or said nothing readable.</summary>
    public static string? Read(string? line)
    {
        if (line is null)
            throw new IOException("the Windows ML host closed");
        var answer = JsonNode.Parse(line) as JsonObject ?? throw new IOException("the Windows ML host answered " + line);
        if (answer["ok"]?.GetValue<bool>() != true)
            throw new InvalidOperationException("the Windows ML host failed: " + (answer["error"]?.GetValue<string>() ?? "no reason"));
        return answer["text"]?.GetValue<string>();
    }

    /// <summary>The chat messages of an OpenAI-style request as one prompt text, for models without a chat template.</summary>
    public static string PromptOf(JsonObject request)
    {
        var lines = new List<string>();
        if (request["messages"] is JsonArray messages)
        {
            foreach (var message in messages.OfType<JsonObject>())
                lines.Add($"<|{message["role"]?.GetValue<string>() ?? "user"}|>\n{message["content"]?.GetValue<string>()}<|end|>");
        }
        else if (request["prompt"]?.GetValue<string>() is { } prompt)
        {
            lines.Add(prompt);
        }
        lines.Add("<|assistant|>");
        return string.Join('\n', lines);
    }
}

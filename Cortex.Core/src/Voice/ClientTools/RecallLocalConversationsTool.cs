using System.Text.Json;
using Cortex.Core.Features.CallHistory;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The agent's "recall_local_conversations" tool: finds earlier calls kept on this PC that match
/// what the person asks about, newest first. Nothing is recalled while transcripts are not kept.
/// </summary>
public sealed class RecallLocalConversationsTool(Func<IReadOnlyList<CallRecord>> calls, Func<bool> transcriptsKept) : IClientTool
{
    /// <summary>How many conversations one answer carries at most.</summary>
    public const int Limit = 5;

    public const string ToolName = "recall_local_conversations";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        if (!transcriptsKept())
            return Task.FromResult(JsonSerializer.Serialize(new { error = "conversations are not kept on this PC" }));

        using var arguments = JsonDocument.Parse(argumentsJson);
        var query = arguments.RootElement.TryGetProperty("query", out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()!.Trim()
            : "";

        var found = calls()
            .Where(call => query.Length == 0 || Matches(call, query))
            .OrderByDescending(call => call.StartTime)
            .Take(Limit)
            .Select(call => new
            {
                id = call.Id,
                started = call.StartTime,
                title = call.Title,
                summary = call.Summary,
                lines = call.Entries.Select(entry => $"{entry.Speaker}: {entry.Text}").ToArray(),
            })
            .ToArray();
        return Task.FromResult(JsonSerializer.Serialize(new { conversations = found }));
    }

    private static bool Matches(CallRecord call, string query) =>
        Contains(call.Title, query) || Contains(call.Summary, query) || call.Entries.Any(entry => Contains(entry.Text, query));

    private static bool Contains(string? text, string query) =>
        text?.Contains(query, StringComparison.OrdinalIgnoreCase) == true;
}

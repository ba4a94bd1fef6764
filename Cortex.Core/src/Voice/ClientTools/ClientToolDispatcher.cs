using System.Text.Json;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// Runs the agent's client tool calls by name: one tool per name, an optional gate on which names
/// may run now, and the answer sent back on the call.
/// </summary>
public sealed class ClientToolDispatcher
{
    private readonly Dictionary<string, IClientTool> _tools;
    private readonly Func<string, bool>? _allowed;
    private readonly Action<string> _log;

    public ClientToolDispatcher(IClientTool[] tools, Func<string, bool>? allowed, Action<string> log)
    {
        _tools = new Dictionary<string, IClientTool>(StringComparer.Ordinal);
        foreach (var tool in tools) _tools[tool.Name] = tool;
        _allowed = allowed;
        _log = log;
    }

    /// <summary>A tool of this name is here and may run.</summary>
    public bool Handles(string name) => _tools.ContainsKey(name) && (_allowed?.Invoke(name) ?? true);

    /// <summary>Runs the named tool; a name it does not handle answers with an error.</summary>
    public Task<string> ExecuteAsync(string name, string argumentsJson, CancellationToken ct = default) =>
        Handles(name)
            ? _tools[name].ExecuteAsync(argumentsJson, ct)
            : Task.FromResult(JsonSerializer.Serialize(new { error = $"unknown tool {name}" }));

    /// <summary>
    /// Runs the named tool and answers the call with its result. A cancelled step answers nothing;
    /// a tool that fails answers with its error.
    /// </summary>
    public async Task DispatchAsync(string id, string name, string argumentsJson, CancellationToken ct, CallEngine engine)
    {
        string result;
        try
        {
            result = await ExecuteAsync(name, argumentsJson, ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            _log($"[tools] {name} cancelled");
            return;
        }
        catch (Exception e)
        {
            _log($"[tools] {name} failed: {e.Message}");
            result = JsonSerializer.Serialize(new { error = e.Message });
        }

        if (ct.IsCancellationRequested) return;
        engine.SendToolResult(id, name, AsJson(result));
    }

    private static JsonElement AsJson(string result)
    {
        try
        {
            using var document = JsonDocument.Parse(result);
            return document.RootElement.Clone();
        }
        catch (JsonException)
        {
            return JsonSerializer.SerializeToElement(result);
        }
    }
}

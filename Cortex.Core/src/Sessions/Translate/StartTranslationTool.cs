using System.Text.Json;
using Cortex.Core.Voice;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// The agent's "start_translation" tool for one call: asks the app to start live translation
/// between the person's language and the other side's. It stops answering once disposed.
/// </summary>
public sealed class StartTranslationTool : IClientTool, IDisposable
{
    readonly CallEngine engine;
    readonly Action<TranslateRequest, Func<bool>> start;
    volatile bool disposed;

    StartTranslationTool(CallEngine engine, Action<TranslateRequest, Func<bool>> start)
    {
        this.engine = engine;
        this.start = start;
    }

    /// <summary>The tool for the call on <paramref name="engine"/>; <paramref name="start"/> gets the
    /// request and whether that call is still up.</summary>
    public static StartTranslationTool ForCall(CallEngine engine, Action<TranslateRequest, Func<bool>> start) =>
        new(engine, start);

    public const string ToolName = "start_translation";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        if (disposed)
            return Task.FromResult(JsonSerializer.Serialize(new { error = "this call has ended" }));
        using var arguments = JsonDocument.Parse(string.IsNullOrWhiteSpace(argumentsJson) ? "{}" : argumentsJson);
        string? Read(string name) =>
            arguments.RootElement.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
                ? value.GetString()
                : null;
        var request = new TranslateRequest(Read("yours"), Read("theirs"));
        start(request, CallUp);
        return Task.FromResult(JsonSerializer.Serialize(new { started = true, yours = request.Yours, theirs = request.Theirs }));
    }

    bool CallUp() => !disposed && engine.State.Phase is not (CallPhase.Idle or CallPhase.Ended);

    public void Dispose() => disposed = true;
}

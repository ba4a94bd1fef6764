namespace Cortex.Core.Voice.ClientTools;

/// <summary>A tool the agent may call that this client runs itself; its answer is JSON text.</summary>
public interface IClientTool
{
    /// <summary>The name the agent calls it by.</summary>
    string Name { get; }

    /// <summary>Runs the tool on the agent's arguments (JSON text) and returns the answer as JSON text.</summary>
    Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct);
}

namespace Cortex.Core.Voice;

/// <summary>One tool call from the agent: its id, the tool's name, its arguments as JSON text, and the call it belongs to.</summary>
public sealed record FunctionCallRequest(string Id, string Name, string ArgumentsJson, string? CallId);

namespace Cortex.Core.Desktop.Access;

/// <summary>What a brief opening of the microphone found: opened, refused for access, or failed with an error.</summary>
public sealed record MicProbeResult(bool Opened, bool Denied, string? Error);

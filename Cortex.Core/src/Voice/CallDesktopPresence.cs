namespace Cortex.Core.Voice;

/// <summary>Whether the call can reach a desktop, and which machine.</summary>
public sealed record CallDesktopPresence(bool Linked, string? Machine);

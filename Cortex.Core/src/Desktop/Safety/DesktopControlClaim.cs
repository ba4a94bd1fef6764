namespace Cortex.Core.Desktop.Safety;

/// <summary>What the agent says the person told it about a desktop control step: whether they confirmed it.</summary>
public sealed record DesktopControlClaim(bool Confirmed);

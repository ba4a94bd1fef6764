namespace Cortex.Core.Desktop.Offline;

/// <summary>What a local model said, and whether it came from the preferred engine.</summary>
public sealed record LocalModelAnswer(string? Text, bool Preferred);

namespace Cortex.Core.Features.Keyterms;

/// <summary>A word the user asked the assistant to listen out for, and whether it is in use.</summary>
public sealed record Keyterm(string Term, bool Enabled);

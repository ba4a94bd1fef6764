namespace Cortex.Core.Voice;

/// <summary>A link the agent hands over: where it goes, what it is for ("connect", "media", ...) and its label.</summary>
public sealed record OpenLinkRequest(Uri Url, string Purpose, string Label);

namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>The app the Connect step suggests, and a request to try once it is connected.</summary>
public sealed record ConnectorSuggestion(string Id, string Name, string Example);

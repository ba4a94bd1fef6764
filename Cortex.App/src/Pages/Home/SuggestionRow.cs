namespace Cortex.App.Pages.Home;

/// <summary>One suggested prompt: its symbol, its words, and whether it needs setting up before it can run.</summary>
public sealed record SuggestionRow(string Symbol, string Prompt, bool IsSetup = false);

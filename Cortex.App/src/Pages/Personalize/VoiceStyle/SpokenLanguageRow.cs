namespace Cortex.App.Pages.Personalize.VoiceStyle;

/// <summary>One language in the spoken-languages list.</summary>
public sealed record SpokenLanguageRow(string Code, string Name, bool IsChosen,
    bool CanToggle)
{
    /// <summary>What a screen reader calls the row: its state is part of the name.</summary>
    public string AutomationName => IsChosen ? Name + ", chosen" : Name;
}

namespace Cortex.App.Pages.Personalize.VoiceStyle;

/// <summary>One entry in a Personalize choice list: the value kept, the label shown and its glyph; a drop-down shows its label.</summary>
public sealed record ChoiceOption(string Value, string Label, string Glyph)
{
    public override string ToString() => Label;
}

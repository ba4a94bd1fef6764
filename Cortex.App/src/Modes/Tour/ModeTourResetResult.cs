namespace Cortex.App.Modes.Tour;

/// <summary>
/// What a reset reached, one <c>none</c>, <c>ok</c>, or the reason it stopped, per thing it owns.
/// </summary>
public sealed record ModeTourResetResult(
    ModeTourEndWhy Why,
    string Dictation,
    string Switches,
    string Stage,
    string Conversation,
    string Meeting,
    string Player,
    string Notepad,
    string Clipboard,
    string Arcade,
    string Layout,
    string Modes
)
{
    /// <summary>
    /// The Notepad could not be closed and has been left open.
    /// </summary>
    public bool NotepadLeftOpen => Notepad == "failed";

    /// <summary>
    /// What the booth did, <c>none</c>, <c>ok</c>, or the reason the reset stopped short of it.
    /// </summary>
    public string Booth { get; init; } = "none";

    /// <summary>
    /// Booth is placed between arcade and layout, although it is declared after the positional
    /// members, so log lines keep one fixed order.
    /// </summary>
    public override string ToString() =>
        $"why={Why} dictation={Dictation} switches={Switches} stage={Stage} conversation={Conversation} meeting={Meeting} player={Player} notepad={Notepad} clipboard={Clipboard} arcade={Arcade} booth={Booth} layout={Layout} modes={Modes}";
}

namespace Cortex.App.Pages.Notes;

/// <summary>
/// Why the spoken-answers preference is held, when it is not the listener's own choice.
/// </summary>
public enum SpokenAnswersHold
{
    /// <summary>Nothing holds it up: the switch says what the preference is.</summary>
    None,

    /// <summary>
    /// Speaking now would put the assistant's voice into this recording's transcript.
    /// </summary>
    WouldBeRecorded,

    /// <summary>
    /// The network is away, so nothing will answer aloud until it is back.
    /// </summary>
    NeedsInternet,
}

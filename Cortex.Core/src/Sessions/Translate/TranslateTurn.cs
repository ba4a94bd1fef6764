namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// One turn of a translated conversation as the session holds it: its id, whether it came from
/// you or from the assistant, the language heard (a code; null for the pair's own), what was
/// heard, what it translates to, and whether it is final.
/// </summary>
public sealed record TranslateTurn(
    string Id,
    bool FromYou,
    string? Language,
    string Heard,
    string? Translated,
    bool Final,
    bool FromCortex = false);

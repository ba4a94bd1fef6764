using Cortex.Core.Sessions.Translate;
using Cortex.Wire.Voice;

namespace Cortex.App.Modes;

/// <summary>
/// A request to start a call: in which mode, from where, on which surface, and
/// optionally with a language pair and a first prompt.
/// </summary>
public sealed record CallStartRequest(
    CallStartMode? Mode,
    string Source,
    CallSurface Surface,
    TranslateLanguagePair? Translation = null,
    string? Prompt = null);

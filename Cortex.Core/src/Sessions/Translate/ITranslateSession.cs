using Cortex.Wire.Voice;

namespace Cortex.Core.Sessions.Translate;

/// <summary>A translation conversation: started on a pair, driven by the person, publishing its state.</summary>
public interface ITranslateSession : IAsyncDisposable
{
    /// <summary>Whether this session translates on this PC rather than through the service.</summary>
    bool Offline { get; }

    TranslateState State { get; }

    /// <summary>Raised with each new state, from the session's own thread.</summary>
    event Action<TranslateState>? Changed;

    /// <summary>A spoken or typed Exit asking to leave the translation for another mode.</summary>
    event Action<TranslationExitTarget>? ExitRequested;

    Task StartAsync(TranslateLanguagePair languages);

    void Stop();

    /// <summary>Forgets the turns of an earlier conversation.</summary>
    void Clear();

    void SetLanguages(TranslateLanguagePair languages);

    void SetMuted(bool muted);

    void SetOutputMuted(bool muted);

    void RepeatLast();

    void LineAction(string? turnId, TranslationLineAction action);
}

namespace Cortex.Core.Sessions.Translate;

/// <summary>One picture of a translation session: its phase, its pair, the microphone and voice, and its turns.</summary>
public sealed record TranslateState
{
    /// <summary>Nothing started.</summary>
    public static TranslateState Initial { get; } = new();

    public TranslatePhase Phase { get; init; } = TranslatePhase.Initial;

    public TranslateStatus Status { get; init; } = TranslateStatus.Connecting;

    /// <summary>The pair the session confirmed; null before it has one.</summary>
    public TranslateLanguagePair? Languages { get; init; }

    public bool Muted { get; init; }

    public bool Speaking { get; init; }

    public double Amplitude { get; init; }

    public string? ErrorMessage { get; init; }

    public IReadOnlyList<TranslateTurn> Turns { get; init; } = [];

    /// <summary>Whether the last line can be said again.</summary>
    public bool CanRepeat { get; init; }

    public string? Notice { get; init; }

    /// <summary>
    /// Whether the other side's language was detected rather than picked: a detecting pair takes
    /// the language heard into <see cref="Languages"/> and sets this.
    /// </summary>
    public bool Detected { get; init; }

    public TranslateCaptions? Captions { get; init; }

    /// <summary>Connecting or running: the session holds the microphone.</summary>
    public bool IsRunning => Phase is TranslatePhase.Connecting or TranslatePhase.Running;
}

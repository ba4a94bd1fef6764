using Cortex.Core.Features.TicketForm;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;

namespace Cortex.App.ViewModels;

/// <summary>
/// What the call screen drives: the real call, a translation in its place, notes, the photo booth
/// or the screens' scripted one. It publishes <see cref="CallSnapshot"/>s and takes the screen's
/// controls. Controls a session has no use for do nothing by default.
/// </summary>
public interface ICallSession : IAsyncDisposable
{
    /// <summary>Raised with each new snapshot, from whatever thread the session runs on.</summary>
    event Action<CallSnapshot>? Changed;

    CallSnapshot Current { get; }

    /// <summary>The call's ticket forms, when it has any.</summary>
    TicketFormStore? TicketForms { get; }

    Task StartAsync(CancellationToken ct = default);

    Task StopAsync();

    void SetMuted(bool muted);

    void SetOutputMuted(bool muted);

    void SendText(string text);

    void Interrupt();

    void DecideMcpAction(string actionId, bool approve);

    /// <summary>A spoken meeting word asking the recorder to act.</summary>
    event Action<MeetingRecorderAction>? MeetingRecorderRequested { add { } remove { } }

    /// <summary>A spoken or typed Exit leaving a live translation.</summary>
    event Action<TranslationExitTarget>? TranslationExitRequested { add { } remove { } }

    /// <summary>The drafts the call is writing, when it writes any.</summary>
    CallDrafts? Drafts => null;

    bool TalksOnThisPc => false;

    bool CanSendPhoto => false;

    IReadOnlyList<TranslateLanguagePair> RecentTranslationPairs => Array.Empty<TranslateLanguagePair>();

    bool TranslateEarlyVoices => false;

    bool TranslateIntro { get => false; set { } }

    Task StartAsync(CallStartMode? startMode, CancellationToken ct = default) => StartAsync(ct);

    Task ResumeAfterMeetingAsync(string meetingSessionId, CancellationToken ct = default) => StartAsync(ct);

    Task StartTranslationAsync(TranslateLanguagePair languages) => Task.CompletedTask;

    Task StopIntoMeetingAsync() => StopAsync();

    void SetTranslationLanguages(TranslateLanguagePair languages) { }

    void RepeatTranslation() { }

    void TranslateLine(string? turnId, TranslationLineAction action) { }

    void ToggleDictation() { }

    void TurnOnDesktopMode() { }

    void TurnOffDesktopMode() { }

    void TurnOnCodingMode() { }

    void TurnOffCodingMode() { }

    void StopCapture() { }

    Task<CallPhotoOutcome> SendPhotoAsync(ReadOnlyMemory<byte> jpeg, string filename, CancellationToken ct = default) =>
        Task.FromResult(CallPhotoOutcome.Unavailable);
}

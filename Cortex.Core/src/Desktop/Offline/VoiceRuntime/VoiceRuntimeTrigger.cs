namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>Why a start of the voice runtime was asked for.</summary>
public enum VoiceRuntimeTrigger
{
    /// <summary>You pressed Start.</summary>
    Manual,
    /// <summary>You pressed Restart or Try again.</summary>
    Restart,
    /// <summary>The call screen's own Start.</summary>
    CallScreen,
    AppStart,
    Startup,
    Preference,
    WorkOfflineChanged,
    Resume,
    /// <summary>Nothing answered where the runtime should be.</summary>
    Nothing,
    NoListener,
    SpeechServer,
    SpeechServerReady,
    Servers,
    EntryVisit,
    /// <summary>Brought back as at the app's launch, e.g. once the photo booth gave it back.</summary>
    AppLaunch,
}

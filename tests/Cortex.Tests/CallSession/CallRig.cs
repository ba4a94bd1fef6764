using Cortex.App.Composition;
using Cortex.App.ViewModels;
using Cortex.Core.Voice;
using CallPhase = Cortex.App.ViewModels.CallPhase;
using Cortex.Stubs.Assistant;

namespace Cortex.Tests.CallSession;

/// <summary>
/// A call screen joined to the real call as App joins it: CallViewModel over AppServices.CreateCallSession, over the
/// stand-in assistant server saved in the settings file, its microphone the silent device.
/// </summary>
sealed class CallRig : IAsyncDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("cortex-call-").FullName;

    public AssistantServer Server { get; } = new();

    public SilentAudioDevice Audio { get; } = new();

    public AppServices Services { get; }

    public CallViewModel Call { get; }

    public CallRig()
    {
        Services = ProgramServices.Build(ProgramServices.SettingsAt(folder, Server.Base, Server.Agent, Server.Cognito), microphone: Audio);
        Call = new CallViewModel(Services.CreateCallSession(), new Screen());
    }

    /// <summary>Waits for the call screen to show something, looking in turn with the call's own changes.</summary>
    public static Task Until(Func<bool> shown, string what) => Wait.Until(() => { lock (Screen.Turn) return shown(); }, what);

    /// <summary>Starts a call and waits until it listens.</summary>
    public async Task<CallViewModel> LiveAsync()
    {
        await Call.StartAsync();
        await Until(() => Call.Phase == CallPhase.Live && Call.IsListening, "a live call");
        return Call;
    }

    public async ValueTask DisposeAsync()
    {
        await Call.DisposeAsync();
        await Services.DisposeAsync();
        await Server.DisposeAsync();
        Directory.Delete(folder, recursive: true);
    }

    /// <summary>The call screen's UI thread: a post runs at once on the posting thread (the socket's), one at a
    /// time, and a look at the screen takes its turn with them.</summary>
    sealed class Screen : SynchronizationContext
    {
        public static readonly object Turn = new();

        public override void Post(SendOrPostCallback d, object? state)
        {
            lock (Turn) d(state);
        }
    }
}

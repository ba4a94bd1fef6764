using Cortex.App.Composition;
using Cortex.App.ViewModels;
using Cortex.Core.Net;
using Cortex.Core.Voice;
using CallPhase = Cortex.App.ViewModels.CallPhase;
using Cortex.Windows.Net;
using Cortex.Stubs.Assistant;

namespace Cortex.Tests.CallSession;

/// <summary>
/// A call screen joined to the real call: CallViewModel over CallSessionAdapter over CallEngine,
/// its socket a real WebSocket to the loopback voice server, its microphone the silent device.
/// </summary>
sealed class CallRig : IAsyncDisposable
{
    public AssistantServer Server { get; } = new();

    public SilentAudioDevice Audio { get; } = new();

    public HttpClient Http { get; } = new();

    public CallEngine? Engine { get; private set; }

    public CallViewModel Call { get; }

    public CallRig()
    {
        var minter = new SessionMinter(new ApiClient(Http, Server.Base));
        var adapter = new CallSessionAdapter(() => Engine = new CallEngine(
            () => new ClientWebSocketVoiceSocket(), Audio, minter, new CallEngineOptions(Server.Agent)));
        Call = new CallViewModel(adapter, new Screen());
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
        await Server.DisposeAsync();
        Http.Dispose();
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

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
        Call = new CallViewModel(adapter, new InlineContext());
    }

    /// <summary>Waits for the call screen to show something, failing after five seconds.</summary>
    public static async Task Until(Func<bool> shown, string what)
    {
        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(5);
        while (!Seen(shown))
        {
            if (DateTime.UtcNow > deadline) throw new TimeoutException("never saw: " + what);
            await Task.Delay(10);
        }
    }

    /// <summary>The call's lines change on the socket's thread (InlineContext): a look taken mid-change is taken again.</summary>
    private static bool Seen(Func<bool> shown)
    {
        try
        {
            return shown();
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    }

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
}

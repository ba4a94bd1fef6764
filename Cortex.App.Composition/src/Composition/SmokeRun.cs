using Cortex.Core.Auth;
using Cortex.Core.Config;
using Cortex.Core.Net;
using Cortex.Core.Notifications;
using Cortex.Core.Voice;
using Cortex.Windows.Net;
using Cortex.Windows.Storage;
using Cortex.Wire.Voice;

namespace Cortex.App.Composition;

/// <summary>
/// The --smoke run: a whole voice exchange against the real service, with the shell's own
/// session and call engine, so the wiring that the unit tests double is the wiring that gets
/// exercised. It sends one message as text and waits for the reply to finish, then hangs the
/// call up.
/// </summary>
public static class SmokeRun
{
    /// <summary>How long the call may take to come up before the run gives up on it.</summary>
    public static readonly TimeSpan ConnectWait = TimeSpan.FromSeconds(20);

    /// <summary>How long one reply may take before the run gives up on the wait.</summary>
    public static readonly TimeSpan ReplyWait = TimeSpan.FromSeconds(45);

    /// <summary>Runs the smoke test and returns the process exit code: 0 on a clean reply, 2 on anything short of it.</summary>
    public static async Task<int> RunAsync(string text, AppConfig config, TextWriter output)
    {
        using var http = new HttpClient();
        var store = new DpapiTokenStore();
        var tokens = new CognitoIdpClient(config.Cognito, http);
        var refresher = new TokenRefresher(store, tokens);
        var api = new ApiClient(http, config.ApiBaseUrl, refresher);

        // The socket's receive handler completes this, so continuations run asynchronously rather
        // than inline on that handler's thread.
        var replied = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        // The engine calls this factory for each socket it opens. Every socket completes the same
        // source, so the Try* calls let the first outcome win and later frames leave it alone.
        IVoiceSocket OpenSocket()
        {
            var socket = new ClientWebSocketVoiceSocket();
            socket.TextReceived += frame =>
            {
                output.WriteLine("<- " + frame);
                switch (ServerFrame.Decode(frame))
                {
                    case AgentDoneFrame:
                        replied.TrySetResult(true);
                        break;
                    // An error or a call ending resolves the wait as failed at once, instead of
                    // running out ReplyWait.
                    case ErrorFrame or CallEndedFrame:
                        replied.TrySetResult(false);
                        break;
                }
            };
            socket.BinaryReceived += bytes => output.WriteLine($"<- [audio {bytes.Length} bytes]");
            return socket;
        }

        var device = new SilentAudioDevice();
        var options = new CallEngineOptions(config.VoiceAgentWsUrl);
        await using var engine = new CallEngine(OpenSocket, device, new SessionMinter(api, refresher), options);

        engine.StateChanged += state =>
            output.WriteLine($"[state] {state.Phase} guest={state.Guest} listening={state.Listening} speaking={state.AgentSpeaking}" +
                             (state.Error is null ? "" : " error=" + state.Error));

        output.WriteLine($"[smoke] api={config.ApiBaseUrl} voice={config.VoiceAgentWsUrl}");

        await engine.StartAsync();

        // One deadline covers both the connect wait and the listening wait below, so together they
        // take at most ConnectWait.
        var connectDeadline = DateTime.UtcNow + ConnectWait;
        while (engine.State.Phase == CallPhase.Connecting && DateTime.UtcNow < connectDeadline)
            await Task.Delay(100);
        // Timing out while still connecting lands here as well as a failed connect. Either way the
        // exit code is 2.
        if (engine.State.Phase != CallPhase.Live)
        {
            output.WriteLine($"[smoke] the call never went live ({engine.State.Phase}" +
                             $"{(engine.State.Error is null ? "" : ": " + engine.State.Error)})");
            return 2;
        }

        // The call goes live before the mic opens, so wait for listening within the same
        // deadline, then feed the mic a frame of silence before sending the text.
        while (engine.State is { Phase: CallPhase.Live, Listening: false } && DateTime.UtcNow < connectDeadline)
            await Task.Delay(50);
        if (!engine.State.Listening)
        {
            output.WriteLine($"[smoke] no ready from the server within {ConnectWait.TotalSeconds:0} s ({engine.State.Phase})");
            await engine.StopAsync();
            return 2;
        }
        device.Feed(new byte[640]);

        // Text is an extra modality over the open mic, not an interruption of it: the call
        // stays listening.
        output.WriteLine($"-> text_input \"{text}\"");
        engine.SendText(text);

        var finished = await Task.WhenAny(replied.Task, Task.Delay(ReplyWait));
        // Result is read only when the reply task is the one that finished, so it never blocks. A
        // timeout counts as no reply.
        var reply = finished == replied.Task && replied.Task.Result;
        output.WriteLine(reply ? "[smoke] the agent finished its reply" : "[smoke] no agent_done within the wait");

        await engine.StopAsync();
        return reply ? 0 : 2;
    }
}

/// <summary>
/// Shows a notification through a primary presenter, and through a fallback one when the
/// primary does not show it.
/// </summary>
public sealed class FallbackPresenter(INotificationPresenter primary, INotificationPresenter fallback)
    : INotificationPresenter
{
    /// <inheritdoc />
    public bool Show(DesktopNotification notification)
        => primary.Show(notification) || fallback.Show(notification);
}

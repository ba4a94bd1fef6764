/*
 * Push-to-talk speech backed by the cloud voice agent. OpenAsync mints a dictation session,
 * connects a fresh socket with the minted headers, and sends the start frame. Only after that does
 * it start the Hearing's send loop, so no audio can precede the start frame. The Hearing queues
 * microphone frames into a single-reader channel drained in order and folds transcript frames into
 * accumulated words. It ends when the server ends the call, reports a fatal error, or the socket
 * closes.
 */
using System.Text.Json.Nodes;
using System.Threading.Channels;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.Voice;
using Cortex.Wire.Voice;

namespace Cortex.Core.Sessions.Dictation;

/// <summary>
/// Dictation's words from the voice service: each press mints a dictation session, opens the
/// agent's socket in dictate mode with the press's keyterms, streams the microphone up and reads
/// the transcript frames down. Finishing sends the end frame and waits for the call to end.
/// </summary>
public sealed class CloudDictateSpeech(
    Func<IVoiceSocket> sockets,
    ICallMinter minter,
    DictationSessionOptions options,
    Action<string>? log = null) : IPushToTalkSpeech
{
    /// <summary>
    /// A missing logger becomes a no-op, so calls never need a null check.
    /// </summary>
    private readonly Action<string> log = log ?? (_ => { });

    public string Name => "cloud";

    public async Task<IPushToTalkHearing> OpenAsync(IReadOnlyList<string> keyterms, CancellationToken ct)
    {
        var minted = await minter.MintAsync("dictation", ct).ConfigureAwait(false);
        var socket = sockets();
        // The Hearing subscribes to the socket's events in its constructor, before connecting, so
        // no frame arriving right after connect is missed.
        var hearing = new Hearing(socket, log);
        try
        {
            await socket.ConnectAsync(options.VoiceAgentUrl, minted.Headers(), ct).ConfigureAwait(false);
            await socket.SendTextAsync(StartFrame(keyterms), ct).ConfigureAwait(false);
        }
        catch
        {
            // When the connect or start frame fails, disposing unsubscribes, closes and disposes
            // the socket before the error reaches the caller.
            await hearing.DisposeAsync().ConfigureAwait(false);
            throw;
        }
        // The send loop starts only once the start frame has gone out.
        hearing.Run();
        log($"[ptt] cloud hearing open keyterms={keyterms.Count}");
        return hearing;
    }

    /// <summary>The start frame in dictate mode, with the spoken languages when known and the keyterms.</summary>
    private string StartFrame(IReadOnlyList<string> keyterms) => new JsonObject
    {
        ["type"] = "start",
        ["mode"] = "dictate",
        ["spoken_languages"] = options.SpokenLanguages is { } spoken
            ? new JsonArray([.. spoken().Select(language => (JsonNode?)JsonValue.Create(language))])
            : null,
        ["keyterms"] = new JsonArray([.. keyterms.Select(term => (JsonNode?)JsonValue.Create(term))]),
    }.ToJsonString();

    /// <summary>One press over one socket. Audio goes up in order through a queue of its own.</summary>
    private sealed class Hearing : IPushToTalkHearing
    {
        private readonly IVoiceSocket socket;
        private readonly Action<string> log;
        private readonly PushToTalkWords words = new();
        /// <summary>
        /// Unbounded, so Send never blocks the capture callback; the single reader keeps frames in
        /// capture order.
        /// </summary>
        private readonly Channel<ReadOnlyMemory<byte>> audio = Channel.CreateUnbounded<ReadOnlyMemory<byte>>(
            new UnboundedChannelOptions { SingleReader = true });
        /// <summary>
        /// Continuations run asynchronously, so the socket event that completes this does not run
        /// FinishAsync's remaining work inline on the socket's thread.
        /// </summary>
        private readonly TaskCompletionSource ended = new(TaskCreationOptions.RunContinuationsAsynchronously);
        private Task sending = Task.CompletedTask;

        public Hearing(IVoiceSocket socket, Action<string> log)
        {
            this.socket = socket;
            this.log = log;
            socket.TextReceived += OnText;
            socket.Closed += OnClosed;
        }

        public event Action<string>? Heard;

        public void Run() => sending = SendLoopAsync();

        /// <summary>
        /// Copies the frame so the queue holds its own bytes; once the writer is completed,
        /// TryWrite fails and the frame is dropped.
        /// </summary>
        public void Send(ReadOnlyMemory<byte> pcm) => audio.Writer.TryWrite(pcm.ToArray());

        public async Task<string> FinishAsync(CancellationToken ct)
        {
            // Completing the writer lets the send loop finish after the frames already queued.
            audio.Writer.TryComplete();
            try
            {
                // The end frame waits until every queued frame has been sent, so no audio follows
                // it.
                await sending.WaitAsync(ct).ConfigureAwait(false);
                await socket.SendTextAsync(ClientFrames.End(false), ct).ConfigureAwait(false);
                await ended.Task.WaitAsync(ct).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                log("[ptt] cloud hearing ended without its last words");
            }
            catch (Exception error) when (error is not OutOfMemoryException)
            {
                log("[ptt] cloud hearing finish failed error=" + error.GetType().Name);
            }
            // Returns the words gathered so far even after a cancel or failure, so a cut-off press
            // still yields its text.
            return words.All;
        }

        private async Task SendLoopAsync()
        {
            await foreach (var frame in audio.Reader.ReadAllAsync().ConfigureAwait(false))
            {
                try
                {
                    await socket.SendBinaryAsync(frame).ConfigureAwait(false);
                }
                catch (Exception error) when (error is not OutOfMemoryException)
                {
                    // A frame lost to a closing socket is dropped; the close ends the hearing.
                }
            }
        }

        private void OnText(string text)
        {
            switch (ServerFrame.Decode(text))
            {
                case UserTranscriptFrame transcript:
                    // Interim and final transcripts both pass through words.Hear, and listeners
                    // get the combined text it returns.
                    Heard?.Invoke(words.Hear(transcript.Text, transcript.Final));
                    break;
                // Only a fatal error ends the hearing; other frame types and non-fatal errors are
                // ignored.
                case ErrorFrame { Fatal: true } error:
                    log("[ptt] cloud hearing error message=" + error.Message);
                    ended.TrySetResult();
                    break;
                case CallEndedFrame:
                    ended.TrySetResult();
                    break;
            }
        }

        /// <summary>
        /// Any close ends the wait in FinishAsync, whatever reason is given.
        /// </summary>
        private void OnClosed(string? why) => ended.TrySetResult();

        public async ValueTask DisposeAsync()
        {
            // Completing the writer stops the send loop; the handlers come off before CloseAsync,
            // so the close raises nothing into this hearing.
            audio.Writer.TryComplete();
            socket.TextReceived -= OnText;
            socket.Closed -= OnClosed;
            try
            {
                await socket.CloseAsync().ConfigureAwait(false);
            }
            catch (Exception error) when (error is not OutOfMemoryException)
            {
                // Already gone.
            }
            await socket.DisposeAsync().ConfigureAwait(false);
        }
    }
}

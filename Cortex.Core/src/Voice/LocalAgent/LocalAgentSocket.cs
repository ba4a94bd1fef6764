using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Audio;
using Cortex.Wire.Voice;

namespace Cortex.Core.Voice.LocalAgent;

/// <summary>
/// A call's socket to the on-device agent. It always connects to the agent on this PC and first
/// sends the call's setup (prompt, voice, speed, words to listen for). A final transcript that says
/// an offline command is run here instead: the agent is interrupted and the command's answer is
/// shown as the agent's text. Ending the call first plays a spoken goodbye.
/// </summary>
public sealed class LocalAgentSocket : IVoiceSocket
{
    /// <summary>The line said when the person ends the call.</summary>
    public const string Goodbye = "Talk to you soon.";

    readonly IVoiceSocket inner;
    readonly Uri agentUrl;
    readonly Func<LocalAgentCall> callFor;
    readonly Func<string, CancellationToken, Task<string?>> hear;
    readonly Func<string, bool> handles;
    readonly Action<string> log;
    readonly Func<string, Task<byte[]?>> goodbye;

    public LocalAgentSocket(
        IVoiceSocket inner,
        Uri agentUrl,
        Func<LocalAgentCall> callFor,
        Func<string, CancellationToken, Task<string?>> hear,
        Func<string, bool> handles,
        Action<string> log,
        Func<string, Task<byte[]?>> goodbye)
    {
        this.inner = inner;
        this.agentUrl = agentUrl;
        this.callFor = callFor;
        this.hear = hear;
        this.handles = handles;
        this.log = log;
        this.goodbye = goodbye;
        inner.TextReceived += Received;
        inner.BinaryReceived += bytes => BinaryReceived?.Invoke(bytes);
        inner.Closed += reason => Closed?.Invoke(reason);
    }

    public event Action<string>? TextReceived;

    public event Action<byte[]>? BinaryReceived;

    public event Action<string?>? Closed;

    /// <summary>Connects to the on-device agent, whatever <paramref name="url"/> the call named, and sends the call's setup.</summary>
    public async Task ConnectAsync(Uri url, IReadOnlyDictionary<string, string> headers, CancellationToken ct)
    {
        await inner.ConnectAsync(agentUrl, headers, ct).ConfigureAwait(false);
        var call = callFor();
        var setup = new JsonObject
        {
            ["type"] = "agent_config",
            ["prompt"] = call.Prompt,
            ["voice"] = call.Voice,
            ["tts_speed"] = call.TtsSpeed,
            ["keyterms"] = new JsonArray(call.Keyterms.Terms.Select(term => (JsonNode?)JsonValue.Create(term)).ToArray()),
        };
        log($"[local-agent] connected {call.Keyterms.Logged}");
        await inner.SendTextAsync(setup.ToJsonString(), ct).ConfigureAwait(false);
    }

    void Received(string text)
    {
        TextReceived?.Invoke(text);
        if (ServerFrame.Decode(text) is UserTranscriptFrame { Final: true } heard && handles(heard.Text))
            _ = RunCommandAsync(heard);
    }

    /// <summary>Interrupts the agent, runs the command here and shows its answer as the agent's words.</summary>
    async Task RunCommandAsync(UserTranscriptFrame heard)
    {
        try
        {
            await inner.SendTextAsync(ClientFrames.Interrupt()).ConfigureAwait(false);
            if (await hear(heard.Text, CancellationToken.None).ConfigureAwait(false) is not { } answer) return;
            TextReceived?.Invoke(JsonSerializer.Serialize(new Dictionary<string, string>
            {
                ["type"] = "agent_text",
                ["id"] = "command:" + heard.Id,
                ["text"] = answer,
            }));
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            log("[local-agent] command failed error=" + e.GetType().Name);
        }
    }

    /// <summary>An "end" frame is preceded by the goodbye, played as the agent's voice.</summary>
    public async Task SendTextAsync(string text, CancellationToken ct = default)
    {
        if (IsEnd(text) && await goodbye(Goodbye).ConfigureAwait(false) is { } wav && ClipAudioSource.ReadWav(wav) is { } pcm)
            BinaryReceived?.Invoke(pcm);
        await inner.SendTextAsync(text, ct).ConfigureAwait(false);
    }

    static bool IsEnd(string text)
    {
        try
        {
            return JsonNode.Parse(text) is JsonObject frame && frame["type"] is JsonValue type
                && type.TryGetValue<string>(out var name) && name == "end";
        }
        catch (JsonException)
        {
            return false;
        }
    }

    public Task SendBinaryAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct = default) => inner.SendBinaryAsync(bytes, ct);

    public Task CloseAsync() => inner.CloseAsync();

    public ValueTask DisposeAsync() => inner.DisposeAsync();
}

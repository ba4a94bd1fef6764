using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// What hears one side of a meeting on this PC: it picks the local model (the app's engine, or
/// the local model server when the engine has no model), keeps it loaded for the meeting, and
/// writes the side down through the recognizer made for that model.
/// </summary>
public sealed class LocalMeetingEngine : IAsyncDisposable
{
    readonly LocalMeetingProfile profile;
    readonly Func<ILocalModelEngine, LocalMeetingRecognizer> recognizerFor;
    readonly Action<string>? log;
    LocalMeetingRecognizer? recognizer;
    IDisposable? hold;

    public LocalMeetingEngine(ILocalModelEngine engine, LlamaServer server, LocalMeetingProfile profile,
        Func<ILocalModelEngine, LocalMeetingRecognizer> recognizerFor, Action<string>? log = null)
    {
        Model = engine.IsAvailable ? engine : server;
        this.profile = profile;
        this.recognizerFor = recognizerFor;
        this.log = log;
    }

    /// <summary>The model this side is heard by.</summary>
    public ILocalModelEngine Model { get; }

    /// <summary>The words of each utterance heard on this side, in order.</summary>
    public event Action<string>? Heard;

    /// <summary>Loads the model, holds it, and starts hearing.</summary>
    public async Task StartAsync(CancellationToken ct)
    {
        Model.Prepare();
        hold = Model.Hold();
        var made = recognizer = recognizerFor(Model);
        made.Heard += words => Heard?.Invoke(words);
        await made.StartAsync(ct).ConfigureAwait(false);
        log?.Invoke($"[meeting-local] hearing profile={profile.Name} model={Model.ModelId ?? "loading"} available={(Model.IsAvailable ? 1 : 0)}");
    }

    /// <summary>Stops hearing once what was heard so far is written down.</summary>
    public async Task DrainAsync()
    {
        if (recognizer is { } heard) await heard.DrainAsync().ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync()
    {
        if (recognizer is { } heard) await heard.DisposeAsync().ConfigureAwait(false);
        recognizer = null;
        hold?.Dispose();
        hold = null;
    }
}

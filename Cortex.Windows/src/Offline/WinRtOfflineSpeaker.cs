using Cortex.Core.Audio;
using Cortex.Core.Desktop.Offline;
using Cortex.Windows.Audio;
using Windows.Media.SpeechSynthesis;
using Windows.Storage.Streams;

namespace Cortex.Windows.Offline;

/// <summary>
/// Says a line with Windows' own speech synthesis (no cloud) and plays it on the picked output; the
/// voice is found by its id or its name among the installed ones, else Windows' default voice.
/// </summary>
public sealed class WinRtOfflineSpeaker(Func<string?> pickedOutput, Action<string> log) : IOfflineSpeaker
{
    public async Task SpeakAsync(string text, string? voice, CancellationToken ct)
    {
        byte[] wav;
        using (var synthesizer = new SpeechSynthesizer())
        {
            if (voice is not null && SpeechSynthesizer.AllVoices.FirstOrDefault(installed =>
                    installed.Id == voice || string.Equals(installed.DisplayName, voice, StringComparison.OrdinalIgnoreCase)) is { } chosen)
                synthesizer.Voice = chosen;
            using var stream = await synthesizer.SynthesizeTextToStreamAsync(text).AsTask(ct).ConfigureAwait(false);
            using var reader = new DataReader(stream.GetInputStreamAt(0));
            await reader.LoadAsync((uint)stream.Size).AsTask(ct).ConfigureAwait(false);
            wav = new byte[stream.Size];
            reader.ReadBytes(wav);
        }

        var player = new WasapiClipPlayer(pickedOutput);
        var played = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        player.Finished += () => played.TrySetResult();
        player.Failed += error => played.TrySetException(error);
        using var stop = ct.Register(() =>
        {
            player.Stop();
            played.TrySetCanceled(ct);
        });
        player.Play(new AudioClip(wav, AudioEncoding.Wav, 0));
        try
        {
            await played.Task.ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            log($"[offline] speak failed error={error.GetType().Name}");
            throw;
        }
    }
}

using Cortex.Core.Audio;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// The spoken notice that a meeting is being recorded: the clip is read when the notice plays, and
/// playing it completes once the clip has played out, failed, or was stopped.
/// </summary>
public sealed class MeetingConsentNotice(IAudioPlayback player, Func<AudioClip?> clip, Action<string> log)
{
    /// <summary>The clip at a path (an .mp3, a .wav, else raw 16 kHz PCM), or null when the file cannot be read.</summary>
    public static AudioClip? LoadClip(string path)
    {
        try
        {
            var encoding = Path.GetExtension(path).ToLowerInvariant() switch
            {
                ".mp3" => AudioEncoding.Mp3,
                ".wav" => AudioEncoding.Wav,
                _ => AudioEncoding.Pcm16,
            };
            return new AudioClip(File.ReadAllBytes(path), encoding, 16_000);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException)
        {
            return null;
        }
    }

    /// <summary>Plays the notice; true when it played to its end, false when it had no clip, failed or was stopped.</summary>
    public async Task<bool> PlayAsync(CancellationToken ct = default)
    {
        var loaded = clip();
        if (loaded is null)
        {
            log("[meeting] consent notice outcome=missing");
            return false;
        }
        var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        void Finished() => done.TrySetResult(true);
        void Failed(Exception e)
        {
            log($"[meeting] consent notice outcome=failed reason={e.Message}");
            done.TrySetResult(false);
        }
        player.Finished += Finished;
        player.Failed += Failed;
        try
        {
            using var stop = ct.Register(() =>
            {
                player.Stop();
                done.TrySetResult(false);
            });
            player.Play(loaded);
            return await done.Task.ConfigureAwait(false);
        }
        finally
        {
            player.Finished -= Finished;
            player.Failed -= Failed;
        }
    }

    /// <summary>Cuts the notice short.</summary>
    public void Stop() => player.Stop();
}

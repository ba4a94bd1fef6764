namespace Cortex.Core.Audio;

/// <summary>
/// Plays short cues one after another, each on a playback made for it and closed once it has
/// played, so a cue never holds the speaker between cues. A cue that fails is reported and the
/// queue moves on.
/// </summary>
public sealed class EarconQueue(Func<IAudioPlayback> playbacks, Action<Exception> failed) : IDisposable
{
    private readonly object _gate = new();
    private readonly Queue<AudioClip> _waiting = new();
    private TaskCompletionSource _drained = Done();
    private IAudioPlayback? _playing;
    private bool _disposed;
    private bool _busy;

    /// <summary>Completes once every cue asked for has finished or failed.</summary>
    public Task Drained
    {
        get { lock (_gate) return _drained.Task; }
    }

    /// <summary>Queues a cue; it plays when those before it have.</summary>
    public void Play(AudioClip clip)
    {
        lock (_gate)
        {
            if (_disposed) return;
            _waiting.Enqueue(clip);
            if (_busy) return;
            _busy = true;
            if (_drained.Task.IsCompleted) _drained = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        }
        Next();
    }

    private void Next()
    {
        AudioClip clip;
        IAudioPlayback playback;
        lock (_gate)
        {
            if (_disposed || !_waiting.TryDequeue(out clip!))
            {
                _busy = false;
                _playing = null;
                _drained.TrySetResult();
                return;
            }
        }

        try
        {
            playback = playbacks();
        }
        catch (Exception ex)
        {
            failed(ex);
            Next();
            return;
        }

        var over = 0;
        void End(Exception? error)
        {
            if (Interlocked.Exchange(ref over, 1) != 0) return;
            playback.Finished -= Finished;
            playback.Failed -= Failed;
            Close(playback);
            if (error is not null) failed(error);
            Next();
        }
        void Finished() => End(null);
        void Failed(Exception error) => End(error);

        lock (_gate) _playing = playback;
        playback.Finished += Finished;
        playback.Failed += Failed;
        try
        {
            playback.Play(clip);
        }
        catch (Exception ex)
        {
            End(ex);
        }
    }

    private static void Close(IAudioPlayback playback)
    {
        playback.Stop();
        (playback as IDisposable)?.Dispose();
    }

    /// <summary>Drops the cues waiting and closes the one playing.</summary>
    public void Dispose()
    {
        IAudioPlayback? playing;
        lock (_gate)
        {
            _disposed = true;
            _waiting.Clear();
            playing = _playing;
            _playing = null;
            _drained.TrySetResult();
        }
        if (playing is not null) Close(playing);
    }

    private static TaskCompletionSource Done()
    {
        var done = new TaskCompletionSource();
        done.SetResult();
        return done;
    }
}

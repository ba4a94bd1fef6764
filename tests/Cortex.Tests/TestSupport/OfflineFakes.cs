using Cortex.Core.Audio;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Voice;

namespace Cortex.Tests;

/// <summary>A microphone that plays out the frames it was given (bytes, peak level) once capture starts, then what it is
/// told to say; it can refuse to open, as privacy settings do.</summary>
sealed class Microphone(params (int Bytes, double Level)[] frames) : IAudioDevice
{
    public event Action<ReadOnlyMemory<byte>, double>? Captured;
    public bool OutputMuted { get; set; }
    public bool Refuses { get; init; }
    public bool Capturing { get; private set; }
    public Task StartCaptureAsync(CancellationToken ct)
    {
        if (Refuses) throw new UnauthorizedAccessException("denied by privacy settings");
        Capturing = true;
        foreach (var (bytes, level) in frames) Say(bytes, level);
        return Task.CompletedTask;
    }
    public Task StopCaptureAsync()
    {
        Capturing = false;
        return Task.CompletedTask;
    }
    public void Say(int bytes, double level) => Captured?.Invoke(new byte[bytes], level);
    public void Play(ReadOnlyMemory<byte> pcm) { }
    public void StopPlayback() { }
    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}

/// <summary>The microphone a dictation press opens, counting its starts and stops.</summary>
sealed class FakeMic : IAudioCaptureSource
{
    public int Starts;
    public int Stops;
    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    public Task StartAsync(CancellationToken ct) { Interlocked.Increment(ref Starts); return Task.CompletedTask; }
    public Task StopAsync() { Interlocked.Increment(ref Stops); return Task.CompletedTask; }
    public void Speak() => Captured?.Invoke(new byte[3200], 0.5);
    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}

/// <summary>The on-device recognizer: it hears the scripted lines in turn, then nothing.</summary>
sealed class Script(params string?[] lines) : IOfflineRecognizer
{
    readonly Queue<string?> left = new(lines);
    public List<int> Lengths { get; } = [];
    public Task<string?> RecognizeAsync(ReadOnlyMemory<byte> pcm, string language, CancellationToken ct)
    {
        lock (left)
        {
            Lengths.Add(pcm.Length);
            return Task.FromResult(left.Count > 0 ? left.Dequeue() : null);
        }
    }
}

/// <summary>The on-device voice, keeping what it said.</summary>
sealed class Mouth : IOfflineSpeaker
{
    public List<string> Said { get; } = [];
    public Task SpeakAsync(string text, string? voice, CancellationToken ct)
    {
        lock (Said) Said.Add(text);
        return Task.CompletedTask;
    }
}

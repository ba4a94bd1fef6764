using Cortex.Core.Desktop.Offline;
using Cortex.Core.Voice;

namespace Cortex.Tests;

/// <summary>A microphone that plays out the frames it was given (bytes, peak level) once capture starts.</summary>
sealed class Microphone(params (int Bytes, double Level)[] frames) : IAudioDevice
{
    public event Action<ReadOnlyMemory<byte>, double>? Captured;
    public bool OutputMuted { get; set; }
    public Task StartCaptureAsync(CancellationToken ct)
    {
        foreach (var (bytes, level) in frames) Captured?.Invoke(new byte[bytes], level);
        return Task.CompletedTask;
    }
    public Task StopCaptureAsync() => Task.CompletedTask;
    public void Play(ReadOnlyMemory<byte> pcm) { }
    public void StopPlayback() { }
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

using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.App.Composition;

/// <summary>
/// What a bench hands the offline command path as its engine: the on-device
/// recognizer, the step, the session hook, and an optional speaker wrapper.
/// </summary>
public sealed record BenchRig(
    IOfflineRecognizer OnDevice,
    Func<FastIntent, Func<Task<FastPathResult>>, Task<FastPathResult>> Step,
    Action<OfflineCommandSession, LocalFirstRecognizer> SessionCreated,
    Func<IOfflineSpeaker, IOfflineSpeaker>? Speaker = null);

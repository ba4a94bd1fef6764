using System;

namespace Cortex.App.Island;

/// <summary>
/// A dictation running beside the orb: whether it hears, its level, and how to stop it.
/// </summary>
public sealed record DockedOrbDictation(
    bool Hearing,
    Func<double> Level = null,
    Action Stop = null,
    bool StopCancels = false);

using System.Text.Json;

namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>
/// The voice runtime's folder on disk: where to find it, whether it is ready to start, its
/// launcher and the file its running processes are listed in.
/// </summary>
public static class VoiceRuntimeFolder
{
    /// <summary>The variable that points at a runtime folder of your own.</summary>
    public const string Variable = "CORTEX_VOICE_RUNTIME";

    /// <summary>The folder named by <see cref="Variable"/>, else the one carried beside the app, else null.</summary>
    public static string? Find(Func<string, string?> environment, string carried)
    {
        if (environment(Variable)?.Trim() is { Length: > 0 } named) return named;
        return Directory.Exists(carried) ? carried : null;
    }

    /// <summary>The launcher the machine runs with "start" and "stop".</summary>
    public static string Launcher(string folder) => Path.Combine(folder, "localvoice.cmd");

    /// <summary>The file the runtime writes its processes' ids to once started.</summary>
    public static string PidFile(string folder) => Path.Combine(folder, "runtime", "pids.json");

    /// <summary>What keeps this folder from being started, checked in the order its setup goes.</summary>
    public static VoiceRuntimeProblem Check(string? folder)
    {
        if (folder is null || !Directory.Exists(folder)) return VoiceRuntimeProblem.NoFolder;
        if (!File.Exists(Launcher(folder)) || !File.Exists(Path.Combine(folder, "localvoice", "__main__.py")))
            return VoiceRuntimeProblem.NotTheRuntime;
        if (!File.Exists(Path.Combine(folder, "runtime", "venv", "Scripts", "python.exe")))
            return VoiceRuntimeProblem.NotSetUp;
        if (!File.Exists(Path.Combine(folder, "runtime", "config.json")))
            return VoiceRuntimeProblem.NotConfigured;
        var models = Path.Combine(folder, "runtime", "models");
        if (!Directory.Exists(models) || !Directory.EnumerateFiles(models, "*", SearchOption.AllDirectories).Any())
            return VoiceRuntimeProblem.Incomplete;
        return VoiceRuntimeProblem.None;
    }

    /// <summary>The process ids the pid file lists; empty when there is none or it can't be read.</summary>
    public static IReadOnlyList<int> Pids(string folder)
    {
        try
        {
            using var json = JsonDocument.Parse(File.ReadAllText(PidFile(folder)));
            return json.RootElement.EnumerateObject()
                .Where(p => p.Value.ValueKind == JsonValueKind.Number)
                .Select(p => p.Value.GetInt32())
                .ToArray();
        }
        catch (Exception e) when (e is IOException or JsonException or UnauthorizedAccessException)
        {
            return [];
        }
    }
}

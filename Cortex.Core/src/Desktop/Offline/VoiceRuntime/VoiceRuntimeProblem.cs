namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>What keeps the voice runtime's folder from being used, if anything.</summary>
public enum VoiceRuntimeProblem
{
    /// <summary>The folder holds a runtime that is set up, configured and has its models.</summary>
    None,
    /// <summary>No folder was found or chosen.</summary>
    NoFolder,
    /// <summary>The folder is not the voice runtime at all.</summary>
    NotTheRuntime,
    /// <summary>The runtime's setup has not been run.</summary>
    NotSetUp,
    /// <summary>The runtime's configure step has not been run.</summary>
    NotConfigured,
    /// <summary>The runtime has no model files yet.</summary>
    Incomplete,
}

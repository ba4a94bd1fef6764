namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The last stage of the vision support download: installing the runtime its models need.</summary>
/// <param name="Present">Whether the runtime is already installed.</param>
/// <param name="Get">Installs it; true once it is installed.</param>
public sealed record PhotoBoothRuntimeStep(Func<bool> Present, Func<CancellationToken, Task<bool>> Get);

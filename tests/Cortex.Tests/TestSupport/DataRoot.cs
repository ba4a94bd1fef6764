using System.Runtime.CompilerServices;
using Cortex.Windows.Storage;

namespace Cortex.Tests;

static class DataRoot
{
    /// <summary>AppServices keeps its models, logs and albums under the data root, which is process-wide: the run
    /// sets one temporary root before any test starts, so that no test writes to this user's own.</summary>
    [ModuleInitializer]
    internal static void SetOnce() =>
        Environment.SetEnvironmentVariable(CortexPaths.RootVariable, Directory.CreateTempSubdirectory("cortex-data-").FullName);
}

namespace Cortex.Core.Desktop.Offline;

/// <summary>Holds on a local model engine.</summary>
public static class LocalModelHold
{
    /// <summary>A hold on nothing, for when there is no engine to hold.</summary>
    public static readonly IDisposable None = new Nothing();

    sealed class Nothing : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

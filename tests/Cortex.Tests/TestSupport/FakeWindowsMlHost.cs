using Cortex.Windows.Offline.WindowsMl;

namespace Cortex.Tests;

/// <summary>The Windows ML host, an outside process, answering with the lines it was given.</summary>
sealed class FakeWindowsMlHost(params string[] answers) : IWindowsMlHost
{
    readonly StringWriter input = new();
    public List<string> Sent => input.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
    public bool Disposed { get; private set; }
    public TextWriter Input => input;
    public TextReader Output { get; } = new StringReader(string.Join('\n', answers) + "\n");
    public bool HasExited => Disposed;
    public void Dispose() => Disposed = true;
}

/// <summary>Starts the hosts it was given, one a start.</summary>
sealed class FakeWindowsMlHosts(params FakeWindowsMlHost[] hosts) : IWindowsMlLauncher
{
    int next;
    public IWindowsMlHost Start(Action<string> log) => hosts[next++];
}

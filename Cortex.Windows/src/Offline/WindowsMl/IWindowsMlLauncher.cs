namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>Starts a Windows ML host: a process of its own that holds one model and answers JSON lines.</summary>
public interface IWindowsMlLauncher
{
    IWindowsMlHost Start(Action<string> log);
}

/// <summary>A running Windows ML host: requests go in as lines, answers come out as lines.</summary>
public interface IWindowsMlHost : IDisposable
{
    TextWriter Input { get; }

    TextReader Output { get; }

    bool HasExited { get; }
}

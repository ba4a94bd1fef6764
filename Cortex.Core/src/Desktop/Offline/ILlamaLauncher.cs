namespace Cortex.Core.Desktop.Offline;

/// <summary>Starts a llama.cpp server, an outside program, serving HTTP on 127.0.0.1 at a port.</summary>
public interface ILlamaLauncher
{
    /// <summary>Starts the server over <paramref name="files"/>, listening on <paramref name="port"/>.</summary>
    ILlamaProcess Start(LlamaFiles files, int port);
}

/// <summary>A running llama.cpp server; disposing it ends it.</summary>
public interface ILlamaProcess : IDisposable
{
    /// <summary>Its process id.</summary>
    int Id { get; }

    /// <summary>Whether it has ended.</summary>
    bool HasExited { get; }
}

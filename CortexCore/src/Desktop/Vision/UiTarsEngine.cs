using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Desktop.Vision;

/// <summary>
/// The Vision method's engine: UI-TARS served on this PC by its own llama.cpp server, asked with the
/// request timeout the desktop steps allow.
/// </summary>
public sealed class UiTarsEngine
{
    private readonly LlamaServer server;
    private readonly TimeSpan requestTimeout;

    /// <param name="server">The vision model's server (owned and disposed by whoever made it).</param>
    /// <param name="requestTimeout">The longest one request may take.</param>
    public UiTarsEngine(LlamaServer server, TimeSpan requestTimeout)
    {
        this.server = server;
        this.requestTimeout = requestTimeout;
    }
}

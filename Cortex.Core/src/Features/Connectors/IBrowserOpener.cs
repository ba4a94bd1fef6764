namespace Cortex.Core.Features.Connectors;

/// <summary>Opens a web address in the system browser.</summary>
public interface IBrowserOpener
{
    void Open(Uri url);
}

using Cortex.App.Shared;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Voice;

namespace Cortex.App.Call.Coding;

/// <summary>
/// The coding session panel on the call: the session the servers run, the layer it shows first,
/// and the stop that goes to the servers.
/// </summary>
public sealed class CodingSessionPanelViewModel : ObservableObject
{
    private readonly Action<string> _stop;
    private readonly Action<Uri> _openLink;
    private CodingSession? _session;
    private CodingLayer _layer;

    public CodingSessionPanelViewModel(Action<string> stop, Action<Uri> openLink)
    {
        _stop = stop;
        _openLink = openLink;
        StopCommand = new RelayCommand(() => { if (_session is { } session) _stop(session.Id); }, () => _session is not null);
    }

    /// <summary>What the panel shows first.</summary>
    public CodingLayer Layer
    {
        get => _layer;
        set => Set(ref _layer, value);
    }

    public CodingSession? Session => _session;

    /// <summary>"Claude Code · web".</summary>
    public string Title => _session is null ? "" : _session.ServerLabel + (_session.FolderName is { } folder ? " · " + folder : "");

    public string? Prompt => _session?.Prompt;

    public string? Summary => _session?.Summary;

    public RelayCommand StopCommand { get; }

    /// <summary>Opens an address the session links to.</summary>
    public void Open(Uri uri) => _openLink(uri);

    /// <summary>Shows the session as it now stands.</summary>
    public void Show(CodingSession session)
    {
        _session = session;
        Raise(nameof(Session));
        Raise(nameof(Title));
        Raise(nameof(Prompt));
        Raise(nameof(Summary));
        StopCommand.RaiseCanExecuteChanged();
    }
}

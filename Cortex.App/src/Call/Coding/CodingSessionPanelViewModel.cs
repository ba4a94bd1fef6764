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
    private CodingPanelPart _plan = Part(CodingPanelText.Plan, [], CodingPanelText.PlanEmpty);
    private CodingPanelPart _changes = Part(CodingPanelText.Changes, [], CodingPanelText.ChangesEmpty);

    public CodingSessionPanelViewModel(Action<string> stop, Action<Uri> openLink)
    {
        _stop = stop;
        _openLink = openLink;
        StopCommand = new RelayCommand(() => { if (_session is { } session) _stop(session.Id); }, () => _session is not null);
    }

    /// <summary>What the panel shows first: the agent's own words lead with its plan, the files with the changes.</summary>
    public CodingLayer Layer
    {
        get => _layer;
        set
        {
            if (Set(ref _layer, value)) Raise(nameof(Parts));
        }
    }

    public CodingSession? Session => _session;

    /// <summary>"Claude Code · web".</summary>
    public string Title => _session is null ? "" : _session.ServerLabel + (_session.FolderName is { } folder ? " · " + folder : "");

    public string? Prompt => _session?.Prompt;

    public string? Summary => _session?.Summary;

    /// <summary>The plan's items and the changed files, in the layer's order, each with the line that stands in while it has none.</summary>
    public IReadOnlyList<CodingPanelPart> Parts => _layer == CodingLayer.Claude ? [_plan, _changes] : [_changes, _plan];

    public string StopLabel => CodingPanelText.Stop;

    public string StopHelp => CodingPanelText.StopHelp;

    public RelayCommand StopCommand { get; }

    /// <summary>Opens an address the session links to.</summary>
    public void Open(Uri uri) => _openLink(uri);

    /// <summary>Shows the session as it now stands.</summary>
    public void Show(CodingSession session)
    {
        _session = session;
        _plan = Part(CodingPanelText.Plan, [.. session.Trace.Todos.Select(todo => todo.Content)], CodingPanelText.PlanEmpty);
        _changes = Part(CodingPanelText.Changes, [.. session.Trace.Edits.GroupBy(edit => edit.FilePath)
            .Select(file => file.First().Tool == "Write" ? $"{file.Key} · {CodingPanelText.NewFile}" : file.Key)], CodingPanelText.ChangesEmpty);
        Raise(nameof(Session));
        Raise(nameof(Title));
        Raise(nameof(Prompt));
        Raise(nameof(Summary));
        Raise(nameof(Parts));
        StopCommand.RaiseCanExecuteChanged();
    }

    private static CodingPanelPart Part(string heading, string[] lines, string empty) => new(heading, lines.Length > 0 ? lines : [empty]);
}

/// <summary>One part of the coding panel under its heading: its lines, or the one that stands in while it has none.</summary>
public sealed record CodingPanelPart(string Heading, IReadOnlyList<string> Lines);

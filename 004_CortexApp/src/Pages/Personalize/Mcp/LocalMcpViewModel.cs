using Cortex.App.Shared;
using Cortex.Core.Features.Mcp;

namespace Cortex.App.Pages.Personalize.Mcp;

/// <summary>
/// The "On this computer" section: the local servers the relay reports, and the add-command dialog with its
/// presets. The store only mirrors the servers the relay runs, so the dialog shows the chosen preset's command
/// and folders to set up; it cannot add a server itself.
/// </summary>
public sealed class LocalMcpViewModel : ObservableObject
{
    private readonly LocalMcpStore store;
    private IReadOnlyList<LocalMcpServerState> servers;
    private bool isAdding;
    private LocalMcpPreset? chosen;
    private string command = "";
    private string folders = "";

    public LocalMcpViewModel(LocalMcpStore store)
    {
        this.store = store;
        servers = store.Servers;
        store.SessionsChanged += () => Servers = store.Servers;
        Presets = [.. LocalMcpPreset.All.Select(preset => new LocalMcpPresetRow(preset, Choose))];
        AddCommandCommand = new RelayCommand(() =>
        {
            Chosen = null;
            IsAdding = true;
        });
        CloseCommand = new RelayCommand(() =>
        {
            IsAdding = false;
            Chosen = null;
        });
    }

    public string Section => LocalMcpText.Section;
    public string Intro => LocalMcpText.Intro;
    public string Limits => LocalMcpText.Limits;
    public string AddCommandLabel => LocalMcpText.AddCommand;
    public string PresetsTitle => LocalMcpText.Presets;

    /// <summary>The servers as the relay last reported them.</summary>
    public IReadOnlyList<LocalMcpServerState> Servers
    {
        get => servers;
        private set
        {
            if (Set(ref servers, value)) Raise(nameof(IsEmpty));
        }
    }

    public bool IsEmpty => servers.Count == 0;

    /// <summary>Opens the add-command dialog on its preset list.</summary>
    public RelayCommand AddCommandCommand { get; }

    /// <summary>Closes the add-command dialog.</summary>
    public RelayCommand CloseCommand { get; }

    public IReadOnlyList<LocalMcpPresetRow> Presets { get; }

    /// <summary>Whether the add-command dialog is open.</summary>
    public bool IsAdding
    {
        get => isAdding;
        private set => Set(ref isAdding, value);
    }

    /// <summary>The preset whose form the dialog shows; null shows the preset list.</summary>
    public LocalMcpPreset? Chosen
    {
        get => chosen;
        private set => Set(ref chosen, value);
    }

    /// <summary>The program and its arguments, filled from the chosen preset.</summary>
    public string Command
    {
        get => command;
        set => Set(ref command, value);
    }

    /// <summary>The folders the server may read and change, one full path per line.</summary>
    public string Folders
    {
        get => folders;
        set => Set(ref folders, value);
    }

    private void Choose(LocalMcpPreset preset)
    {
        Command = preset.Command;
        Folders = "";
        Chosen = preset;
        IsAdding = true;
    }
}

/// <summary>One preset in the add-command dialog's list.</summary>
public sealed class LocalMcpPresetRow(LocalMcpPreset preset, Action<LocalMcpPreset> choose)
{
    public LocalMcpPreset Preset { get; } = preset;

    /// <summary>Opens the preset's form.</summary>
    public RelayCommand ChooseCommand { get; } = new(() => choose(preset));
}

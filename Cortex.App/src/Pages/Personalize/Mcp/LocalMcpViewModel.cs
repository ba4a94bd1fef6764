using Cortex.App.Shared;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Features.Mcp;

namespace Cortex.App.Pages.Personalize.Mcp;

/// <summary>
/// The "On this computer" section: the local servers the relay runs, and the add-command dialog with its
/// presets, the chosen one's form and the consent that allows and starts it through the relay.
/// </summary>
public sealed class LocalMcpViewModel : ObservableObject
{
    private readonly LocalMcpStore store;
    private readonly LocalMcpRelay relay;
    private IReadOnlyList<LocalMcpServerRow> servers = [];
    private bool isAdding;
    private bool isAddingUrl;
    private string url = "";
    private LocalMcpPreset? chosen;
    private LocalMcpServerConfig? editing;
    private string command = "";
    private string arguments = "";
    private string folders = "";
    private bool fullAccess;
    private bool isConsenting;
    private string? problem;

    public LocalMcpViewModel(LocalMcpStore store, LocalMcpRelay relay)
    {
        this.store = store;
        this.relay = relay;
        Reflect();
        store.SessionsChanged += Reflect;
        Presets = [.. LocalMcpPreset.All.Select(preset => new LocalMcpPresetRow(preset, Choose))];
        AddCommandCommand = new RelayCommand(() =>
        {
            editing = null;
            Chosen = null;
            IsConsenting = false;
            IsAddingUrl = false;
            IsAdding = true;
        });
        AddUrlCommand = new RelayCommand(() =>
        {
            editing = null;
            Chosen = null;
            IsConsenting = false;
            Url = "";
            IsAddingUrl = true;
            IsAdding = true;
        });
        CloseCommand = new RelayCommand(() =>
        {
            IsAdding = false;
            IsAddingUrl = false;
            IsConsenting = false;
            Chosen = null;
        });
        ReviewCommand = new RelayCommand(() => IsConsenting = Config().Command.Length > 0);
        AllowCommand = new RelayCommand(() => _ = AllowAsync());
    }

    public string Section => LocalMcpText.Section;
    public string Intro => LocalMcpText.Intro;
    public string Limits => LocalMcpText.Limits;
    public string AddCommandLabel => LocalMcpText.AddCommand;
    public string AddUrlLabel => LocalMcpText.AddUrl;
    public string PresetsTitle => LocalMcpText.Presets;

    /// <summary>The allowed servers and whether each runs, as the store last showed them.</summary>
    public IReadOnlyList<LocalMcpServerRow> Servers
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

    /// <summary>Opens the dialog on the server URL's form.</summary>
    public RelayCommand AddUrlCommand { get; }

    /// <summary>Closes the add-command dialog.</summary>
    public RelayCommand CloseCommand { get; }

    /// <summary>Goes from the form to the consent: the exact command to allow.</summary>
    public RelayCommand ReviewCommand { get; }

    /// <summary>"Allow and start": saves the server as shown and starts it.</summary>
    public RelayCommand AllowCommand { get; }

    public IReadOnlyList<LocalMcpPresetRow> Presets { get; }

    /// <summary>Whether the add-command dialog is open.</summary>
    public bool IsAdding
    {
        get => isAdding;
        private set => Set(ref isAdding, value);
    }

    /// <summary>Whether the dialog shows the server URL's form rather than the presets.</summary>
    public bool IsAddingUrl
    {
        get => isAddingUrl;
        private set => Set(ref isAddingUrl, value);
    }

    /// <summary>The address of a server already running on this computer (Streamable HTTP on localhost).</summary>
    public string Url
    {
        get => url;
        set => Set(ref url, value);
    }

    /// <summary>The preset whose form the dialog shows; null shows the preset list.</summary>
    public LocalMcpPreset? Chosen
    {
        get => chosen;
        private set => Set(ref chosen, value);
    }

    /// <summary>The program the server starts, filled from the chosen preset.</summary>
    public string Command
    {
        get => command;
        set => Set(ref command, value);
    }

    /// <summary>The program's arguments, one a line.</summary>
    public string Arguments
    {
        get => arguments;
        set => Set(ref arguments, value);
    }

    /// <summary>The folders the server may read and change, one full path per line.</summary>
    public string Folders
    {
        get => folders;
        set => Set(ref folders, value);
    }

    /// <summary>Runs the server as the person, with no sandbox.</summary>
    public bool FullAccess
    {
        get => fullAccess;
        set => Set(ref fullAccess, value);
    }

    /// <summary>Whether the dialog asks "Allow this command to run?".</summary>
    public bool IsConsenting
    {
        get => isConsenting;
        private set
        {
            if (!Set(ref isConsenting, value)) return;
            Raise(nameof(ConsentLine));
            Raise(nameof(ConsentChanged));
        }
    }

    /// <summary>Exactly what will start, as the consent shows it.</summary>
    public string ConsentLine => Config().Command;

    /// <summary>When an allowed server was edited into something else, why it is asked again; otherwise null.</summary>
    public string? ConsentChanged => editing is { } allowed && !allowed.Same(Config()) ? LocalMcpText.Changed : null;

    /// <summary>Why the last "Allow and start" did not start the server; null once one did.</summary>
    public string? Problem
    {
        get => problem;
        private set => Set(ref problem, value);
    }

    /// <summary>Saves the server the form describes, starts it and lists its tools; the dialog closes once it runs.</summary>
    public async Task AllowAsync()
    {
        try
        {
            await relay.AllowAsync(Config(), editing, CancellationToken.None);
            Problem = null;
            CloseCommand.Execute(null);
        }
        catch (Exception e) when (e is LocalMcpException or OperationCanceledException)
        {
            Problem = e.Message;
        }
    }

    /// <summary>The server the form describes (its address, or its command line: a preset that needs folders is given them as its last arguments).</summary>
    private LocalMcpServerConfig Config()
    {
        if (isAddingUrl)
            return new LocalMcpServerConfig(url.Trim(), []);
        static string[] Lines(string text) =>
            [.. text.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0)];
        var paths = Lines(folders);
        var args = chosen?.NeedsFolders == true ? [.. Lines(arguments), .. paths] : Lines(arguments);
        return new LocalMcpServerConfig(command.Trim().Length == 0 ? "" : LocalMcpServerConfig.Line(command.Trim(), args), paths,
            fullAccess ? LocalMcpSandbox.Unsandboxed : LocalMcpSandbox.Sandboxed);
    }

    private void Choose(LocalMcpPreset preset)
    {
        var words = LocalMcpServerConfig.Words(preset.Command);
        Command = words.FirstOrDefault() ?? "";
        Arguments = string.Join('\n', words.Skip(1));
        Folders = "";
        FullAccess = false;
        IsConsenting = false;
        Chosen = preset;
        IsAdding = true;
    }

    /// <summary>Opens an allowed server's details in the form; a change is asked about again.</summary>
    private void Edit(LocalMcpServerConfig config)
    {
        IsAddingUrl = config.Address() is not null;
        Url = config.Command;
        var words = LocalMcpServerConfig.Words(config.Command);
        Command = words.FirstOrDefault() ?? "";
        Arguments = string.Join('\n', words.Skip(1));
        Folders = string.Join('\n', config.Folders);
        FullAccess = config.Sandbox == LocalMcpSandbox.Unsandboxed;
        editing = config;
        IsConsenting = false;
        Chosen = LocalMcpPreset.All[^1];
        IsAdding = true;
    }

    private void Reflect() => Servers = [.. store.Servers.Select(server => new LocalMcpServerRow(server, relay, Edit))];
}

/// <summary>One preset in the add-command dialog's list.</summary>
public sealed class LocalMcpPresetRow(LocalMcpPreset preset, Action<LocalMcpPreset> choose)
{
    public LocalMcpPreset Preset { get; } = preset;

    /// <summary>Opens the preset's form.</summary>
    public RelayCommand ChooseCommand { get; } = new(() => choose(preset));
}

/// <summary>One allowed server in the section: its command, whether it runs, and its controls.</summary>
public sealed class LocalMcpServerRow(LocalMcpServerState server, LocalMcpRelay relay, Action<LocalMcpServerConfig> edit)
{
    public LocalMcpServerState Server { get; } = server;

    public bool IsRunning => Server.Status == LocalMcpStatus.Running;

    /// <summary>"Sandboxed" or "Full access".</summary>
    public string Badge => Server.Config.Address() is not null ? "URL"
        : Server.Config.Sandbox == LocalMcpSandbox.Sandboxed ? LocalMcpText.Sandboxed : LocalMcpText.FullAccessBadge;

    /// <summary>Starts a stopped server, stops a running one (its process ends).</summary>
    public RelayCommand StartOrStopCommand { get; } = new(() =>
    {
        if (server.Status == LocalMcpStatus.Running) relay.Stop(server.Config.Command);
        else _ = relay.StartAsync(server.Config).ContinueWith(_ => { }, TaskScheduler.Default);
    });

    /// <summary>Ends the server and forgets it.</summary>
    public RelayCommand RemoveCommand { get; } = new(() => relay.Remove(server.Config.Command));

    /// <summary>"Edit details": the server's form, asked about again when changed.</summary>
    public RelayCommand EditCommand { get; } = new(() => edit(server.Config));
}

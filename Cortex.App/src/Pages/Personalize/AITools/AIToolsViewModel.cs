using System.Windows.Input;
using Cortex.App.Pages.Personalize.VoiceStyle;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;

namespace Cortex.App.Pages.Personalize.AITools;

/// <summary>
/// The Developer leaf's voice and intelligence tools: the thinking model picked from the list this PC offers, and the
/// local speech server and voice runtime panels when this run has them; the tool switches, the local voice agent
/// (its switch, addresses and a connection test), talk on this PC and the speech server's address, each kept in the
/// saved settings; and the folder coding keeps its projects in.
/// </summary>
public sealed class AIToolsViewModel : ObservableObject
{
    private readonly Action<ChoiceOption>? pickThinkingModel;
    public const string BuiltInToolsKey = "aiTools.builtInTools";
    public const string ToolDiscoveryKey = "aiTools.toolDiscovery";
    public const string LocalAgentServerKey = "aiTools.localAgentServer";

    private readonly IUserSettings settings;
    private readonly Func<Uri, CancellationToken, Task<LocalAgentCheckResult>> checkAgent;
    private readonly Action<Action> marshal;
    private readonly string? codingFolder;
    private readonly Action? speechServerChanged;
    private ChoiceOption? selectedThinkingModel;
    private string localAgentUrl;
    private string localAgentServer;
    private string speechServerAddress;
    private bool testing;
    private LocalAgentCheckResult? lastCheck;

    /// <param name="pickThinkingModel">Keeps a newly picked thinking model; null where none is offered.</param>
    /// <param name="settings">The saved settings the switches and addresses are kept in.</param>
    /// <param name="checkAgent">Asks the local voice agent at an address whether it is ready.</param>
    /// <param name="codingFolder">Where coding keeps its projects; null hides the row.</param>
    /// <param name="speechServerChanged">Told after a new speech server address is saved.</param>
    public AIToolsViewModel(
        IReadOnlyList<ChoiceOption> thinkingModels,
        ChoiceOption? thinkingModel,
        Action<ChoiceOption>? pickThinkingModel,
        IUserSettings settings,
        Func<Uri, CancellationToken, Task<LocalAgentCheckResult>> checkAgent,
        Action<Action>? marshal = null,
        SpeechServerSetupViewModel? speechServer = null,
        VoiceRuntimeViewModel? runtime = null,
        string? codingFolder = null,
        Action? showCodingFolder = null,
        Action? speechServerChanged = null)
    {
        ThinkingModels = thinkingModels;
        selectedThinkingModel = thinkingModel;
        this.pickThinkingModel = pickThinkingModel;
        this.settings = settings;
        this.checkAgent = checkAgent;
        this.marshal = marshal ?? (action => action());
        SpeechServer = speechServer;
        Runtime = runtime;
        this.codingFolder = codingFolder;
        this.speechServerChanged = speechServerChanged;
        localAgentUrl = settings.Get(CallAIConfiguration.AgentUrlKey) ?? "";
        localAgentServer = settings.Get(LocalAgentServerKey) ?? "";
        speechServerAddress = settings.Get(LocalVoiceConfig.SavedKey) ?? "";
        TestLocalAgentCommand = new RelayCommand(() => _ = TestLocalAgentAsync());
        ShowCodingFolderCommand = new RelayCommand(() => showCodingFolder?.Invoke());
    }

    public IReadOnlyList<ChoiceOption> ThinkingModels { get; }

    public bool ShowsThinkingModel => ThinkingModels.Count > 0;

    /// <summary>The thinking model in use; picking another keeps it. Picking the one in use changes nothing.</summary>
    public ChoiceOption? SelectedThinkingModel
    {
        get => selectedThinkingModel;
        set
        {
            if (value is null || !Set(ref selectedThinkingModel, value)) return;
            pickThinkingModel?.Invoke(value);
        }
    }

    /// <summary>The local speech server's files and process; null when this run has none.</summary>
    public SpeechServerSetupViewModel? SpeechServer { get; }

    public bool ShowsSpeechServer => SpeechServer is not null;

    /// <summary>The local voice runtime; null when this run has none.</summary>
    public VoiceRuntimeViewModel? Runtime { get; }

    public bool ShowsRuntime => Runtime is not null;

    /// <summary>The assistant's own actions on calls; on unless turned off.</summary>
    public bool BuiltInToolsEnabled
    {
        get => settings.Get(BuiltInToolsKey) != "false";
        set
        {
            settings.Set(BuiltInToolsKey, value ? null : "false");
            Raise();
            Raise(nameof(ShowsToolDiscovery));
        }
    }

    /// <summary>Tool discovery sorts the built-in tools, so it is offered only while they are on.</summary>
    public bool ShowsToolDiscovery => BuiltInToolsEnabled;

    public bool ToolDiscoveryEnabled
    {
        get => settings.Get(ToolDiscoveryKey) != "false";
        set
        {
            settings.Set(ToolDiscoveryKey, value ? null : "false");
            Raise();
        }
    }

    /// <summary>Calls go to a voice agent on this computer; off removes the saved value.</summary>
    public bool OfflineSpeechEnabled
    {
        get => LocalVoiceAgent.IsOn(settings);
        set
        {
            settings.Set(LocalVoiceAgent.EnabledKey, value ? "true" : null);
            Raise();
        }
    }

    /// <summary>The local voice agent's address, saved when it is a ws:// or wss:// address; blank uses the default.</summary>
    public string LocalAgentUrl
    {
        get => localAgentUrl;
        set
        {
            localAgentUrl = value ?? "";
            LocalAgentUrlError = null;
            if (string.IsNullOrWhiteSpace(localAgentUrl)) settings.Set(CallAIConfiguration.AgentUrlKey, null);
            else if (Socket(localAgentUrl, loopback: false) is { } url) settings.Set(CallAIConfiguration.AgentUrlKey, url.AbsoluteUri);
            else LocalAgentUrlError = $"Use a ws:// address, such as {CallAIConfiguration.DefaultAgentUrl}.";
            RaiseAll();
        }
    }

    public string? LocalAgentUrlError { get; private set; }

    public bool HasLocalAgentUrlError => LocalAgentUrlError is not null;

    /// <summary>The assistant's voice server on this computer, saved when it is a ws:// address here.</summary>
    public string LocalAgentServer
    {
        get => localAgentServer;
        set
        {
            localAgentServer = value ?? "";
            LocalAgentServerError = null;
            if (string.IsNullOrWhiteSpace(localAgentServer)) settings.Set(LocalAgentServerKey, null);
            else if (Socket(localAgentServer, loopback: true) is { } url) settings.Set(LocalAgentServerKey, url.AbsoluteUri);
            else LocalAgentServerError = PersonalizeText.LocalAgentServerInvalid;
            RaiseAll();
        }
    }

    public string? LocalAgentServerError { get; private set; }

    public bool HasLocalAgentServerError => LocalAgentServerError is not null;

    /// <summary>Testing, then what the last test heard; null before any test.</summary>
    public string? LocalAgentCheckStatus => testing
        ? PersonalizeText.LocalAgentTesting
        : lastCheck switch
        {
            null => null,
            { IsReady: true } => "The local voice agent is ready.",
            { Detail.Length: > 0 } failed => $"Not ready: {failed.Detail}",
            _ => "Not ready: the local voice agent did not answer as one.",
        };

    public bool HasLocalAgentCheckStatus => LocalAgentCheckStatus is not null;

    /// <summary>The last test found no ready agent.</summary>
    public bool LocalAgentCheckFailed => !testing && lastCheck is { IsReady: false };

    public bool CanTestLocalAgent => !testing && !HasLocalAgentUrlError;

    /// <summary>Tests the agent at the saved address (the default while none is saved).</summary>
    public ICommand TestLocalAgentCommand { get; }

    /// <summary>Talk calls go to the voice runtime on this PC while online too; off removes the saved value.</summary>
    public bool TalkOnThisPcOnline
    {
        get => CallAIConfiguration.From(settings).TalkOnThisPc;
        set
        {
            settings.Set(CallAIConfiguration.TalkOnThisPcKey, value ? "true" : null);
            Raise();
        }
    }

    /// <summary>The speech server's address, saved as parsed when it is a server on this computer; blank uses the default.</summary>
    public string SpeechServerAddress
    {
        get => speechServerAddress;
        set
        {
            speechServerAddress = value ?? "";
            SpeechServerAddressError = LocalServerAddress.Save(settings, speechServerAddress) ? null : PersonalizeText.SpeechServerInvalid;
            RaiseAll();
            if (SpeechServerAddressError is null) speechServerChanged?.Invoke();
        }
    }

    public string? SpeechServerAddressError { get; private set; }

    public bool HasSpeechServerAddressError => SpeechServerAddressError is not null;

    public bool ShowsCodingFolder => codingFolder is not null;

    public string CodingFolderLine => codingFolder is null ? "" : DesktopControlText.CodingFolder(codingFolder);

    public ICommand ShowCodingFolderCommand { get; }

    /// <summary>The speech server's files show with its panel.</summary>
    public bool ShowsSpeechServerFiles => SpeechServer is not null;

    private async Task TestLocalAgentAsync()
    {
        testing = true;
        RaiseAll();
        LocalAgentCheckResult result;
        try
        {
            result = await checkAgent(CallAIConfiguration.From(settings, developer: true).DirectAgentUrl, CancellationToken.None);
        }
        catch (Exception e)
        {
            result = new(LocalAgentVerdict.Unreachable, e.Message);
        }
        marshal(() =>
        {
            testing = false;
            lastCheck = result;
            RaiseAll();
        });
    }

    private static Uri? Socket(string text, bool loopback) =>
        Uri.TryCreate(text.Trim(), UriKind.Absolute, out var url) && url.Scheme is "ws" or "wss" && (!loopback || url.IsLoopback)
            ? url
            : null;
}

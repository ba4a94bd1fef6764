/*
 * Shows a version line, fixed disclosure copy, two link-opening commands and an update command for
 * an about panel. The update service is optional. When it is null, the update state falls back to
 * Disabled and the update command can never run. When it is present, its Changed event is attached
 * in Subscribe and detached in Unsubscribe, and each change is routed to the base class's
 * OnStoreChanged. Refresh re-raises every property and also the command's can-execute state.
 */
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Updates;

namespace Cortex.App.Pages.Personalize.About;

/// <summary>
/// The About panel: version, disclosures, legal links, and — in deployed builds
/// only — the updates controls.
/// </summary>
public sealed class AboutViewModel : PersonalizeViewModel
{
    /// <summary>
    /// Null when no update service is passed in, so every update member below checks for it or
    /// falls back.
    /// </summary>
    private readonly UpdateService? updates;

    public AboutViewModel(
        string version,
        string build,
        Action<string> openUri,
        UpdateService? updates = null,
        Action<Action>? marshal = null)
        : base(marshal)
    {
        this.updates = updates;
        Version = version;
        Build = build;
        // For example, version "1.2.0" with build "345" gives "cortex 1.2.0 (345)".
        VersionLine = $"cortex {version} ({build})";

        OpenTermsCommand = new RelayCommand(() => openUri("https://assistant.example/terms"));
        OpenPrivacyPolicyCommand = new RelayCommand(() => openUri("https://assistant.example/privacy"));
        // Runs only with a service whose state allows either a check or a restart; the lambda
        // captures the same reference the field holds.
        UpdateCommand = new RelayCommand(
            RunUpdateAction,
            () => updates is not null && (UpdateState.CanCheck || UpdateState.CanRestart));
    }

    public string Version { get; }
    public string Build { get; }
    public string VersionLine { get; }

    public string PoweredBy => "voice powered by Deepgram";
    public string DataSharing => "What you say goes to Anthropic and Deepgram.";

    public string DataSharingInfo => DataSharingDetail;

    /// <summary>
    /// The full disclosure behind the info button — plain language. It names the companies
    /// and what is sent to them.
    /// </summary>
    public static string DataSharingDetail =>
        "To answer you, the assistant sends what you say — your voice recording and its transcript — to " +
        "Anthropic, the company that makes Claude. When your request needs it, content from accounts " +
        "you have connected, such as your email or calendar, is sent as well." + System.Environment.NewLine + System.Environment.NewLine +
        "Speech is turned into text, and spoken back to you, by Deepgram.";

    public string TermsOfService => "Terms of Service";
    public string PrivacyPolicy => "Privacy Policy";

    public ICommand OpenTermsCommand { get; }
    public ICommand OpenPrivacyPolicyCommand { get; }
    public ICommand UpdateCommand { get; }

    // ---- Updates — hidden entirely where they aren't active ---

    public bool ShowsUpdates => updates?.IsEnabled == true;
    public string UpdateStatus => UpdateCopy.Status(UpdateState);
    public string UpdateActionLabel => UpdateCopy.Action(UpdateState);
    public bool IsUpdateBusy => UpdateState.IsBusy;
    public bool HasUpdateReady => UpdateState.CanRestart;

    /// <summary>
    /// Reads as UpdateState.Disabled when there is no service, so the status and label getters need
    /// no null checks.
    /// </summary>
    private UpdateState UpdateState => updates?.State ?? UpdateState.Disabled;

    private void RunUpdateAction()
    {
        if (updates is null)
        {
            return;
        }

        // A ready update restarts instead of checking again, so one button serves both steps, and
        // its label comes from the same state.
        if (updates.State.CanRestart)
        {
            updates.RestartToUpdate();
        }
        else
        {
            // The async check is passed to the base class's Run as a method group and is not
            // awaited here.
            Run(updates.CheckNowAsync);
        }
    }

    public override void Refresh()
    {
        // Raising properties does not re-query the command, so CanExecuteChanged is raised too;
        // the cast holds because the constructor always builds a RelayCommand.
        RaiseAll();
        ((RelayCommand)UpdateCommand).RaiseCanExecuteChanged();
    }

    protected override void Subscribe()
    {
        if (updates is not null)
        {
            updates.Changed += OnUpdatesChanged;
        }
    }

    protected override void Unsubscribe()
    {
        if (updates is not null)
        {
            updates.Changed -= OnUpdatesChanged;
        }
    }

    /// <summary>
    /// The state argument is ignored because the getters read updates.State again.
    /// </summary>
    private void OnUpdatesChanged(UpdateState _) => OnStoreChanged();
}

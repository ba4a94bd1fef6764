using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Settings;

/// <summary>
/// The offer to work offline, on Home and under a failing call: shown while the network is down
/// and offline commands can run here, unless the person is already offline or put it away.
/// </summary>
public sealed class OfflineNudgeViewModel : ObservableObject
{
    private readonly IDesktopControlSettings _settings;
    private readonly OfflineNudge _nudge;
    private readonly Func<bool> _offlineMayRun;
    private readonly Action _showOffline;
    private readonly Action<Action> _onUi;
    private bool _networkUp;

    public OfflineNudgeViewModel(IDesktopControlSettings settings, OfflineNudge nudge, bool networkUp,
        Func<bool> offlineMayRun, Action showOffline, Action<Action> onUi)
    {
        _settings = settings;
        _nudge = nudge;
        _networkUp = networkUp;
        _offlineMayRun = offlineMayRun;
        _showOffline = showOffline;
        _onUi = onUi;
        WorkOfflineCommand = new RelayCommand(WorkOffline, () => !_settings.WorkOffline && _offlineMayRun());
        DismissCommand = new RelayCommand(Dismiss, () => IsVisible);
    }

    public string Text => "You're offline. Commands still work on this PC.";

    public string ActionLabel => "Work offline";

    /// <summary>Shown with the network down, offline work possible and not yet chosen or put away.</summary>
    public bool IsVisible => !_networkUp && !_settings.WorkOffline && !_nudge.Dismissed && _offlineMayRun();

    public RelayCommand WorkOfflineCommand { get; }

    public RelayCommand DismissCommand { get; }

    /// <summary>
    /// Whether a call in trouble offers the switch: only while the call is failing or reconnecting,
    /// offline work is possible and not already on. A dismissal on Home does not silence it here.
    /// </summary>
    public bool OffersOnCallError(bool callInTrouble) => callInTrouble && !_settings.WorkOffline && _offlineMayRun();

    /// <summary>The network came or went, from any thread.</summary>
    public void NetworkChanged(bool up) => _onUi(() =>
    {
        if (_networkUp == up) return;
        _networkUp = up;
        Refresh();
    });

    private void WorkOffline()
    {
        _settings.WorkOffline = true;
        _showOffline();
        Refresh();
    }

    private void Dismiss()
    {
        _nudge.Dismiss();
        Refresh();
    }

    private void Refresh()
    {
        Raise(nameof(IsVisible));
        WorkOfflineCommand.RaiseCanExecuteChanged();
        DismissCommand.RaiseCanExecuteChanged();
    }
}

using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Updates;

namespace Cortex.App.Shell;

/// <summary>
/// The banner that offers a restart once the self-update holds a newer version. Held (hidden)
/// while demo mode locks the app.
/// </summary>
public sealed class UpdateBannerViewModel : ObservableObject, IDisposable
{
    private readonly UpdateService updates;
    private readonly Action<Action> marshal;
    private readonly RelayCommand restart;
    private bool isHeld;

    /// <summary>marshal hands the service's changes, which arrive on its timer, to the UI thread; inline by default.</summary>
    public UpdateBannerViewModel(UpdateService updates, Action<Action>? marshal = null)
    {
        this.updates = updates;
        this.marshal = marshal ?? (action => action());
        RestartCommand = restart = new RelayCommand(updates.RestartToUpdate, () => updates.State.CanRestart);
        updates.Changed += OnChanged;
    }

    public bool IsHeld
    {
        get => isHeld;
        set
        {
            if (Set(ref isHeld, value)) Raise(nameof(IsShown));
        }
    }

    public bool IsShown => !isHeld && updates.State.CanRestart;

    public string Text => UpdateCopy.Status(updates.State);

    public string ActionLabel => UpdateCopy.Action(updates.State);

    public ICommand RestartCommand { get; }

    /// <summary>A change of state is raised whole, and to the Restart button, whose CanExecute follows it.</summary>
    private void OnChanged(UpdateState state) => marshal(() =>
    {
        RaiseAll();
        restart.RaiseCanExecuteChanged();
    });

    public void Dispose() => updates.Changed -= OnChanged;
}

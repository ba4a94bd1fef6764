using System;
using System.ComponentModel;
using System.Diagnostics;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Windows.System;
using DispatcherQueuePriority = Microsoft.UI.Dispatching.DispatcherQueuePriority;

namespace Cortex.App.Shell;

/// <summary>
/// Desktop Control settings page. It builds its model from the shell's desktop
/// control settings and hands it any consent the shell has pending.
/// </summary>
public sealed partial class DesktopControlPage : UserControl
{
    readonly ShellViewModel shell;
    IDesktopControlSettings? settings;
    readonly bool railInset;
    bool listening;

    public DesktopControlPage(ShellViewModel shell, bool railInset = true, bool inTree = false)
    {
        this.shell = shell;
        this.railInset = railInset;
        InTree = inTree;
        InitializeComponent();
        // The lambda is read on each use, so capture follows whichever model is current after
        // Attach replaces it.
        TapKeyCapture.Attach(this, () => ViewModel?.Keys);

        // Owned by the page rather than set by Shell so every place the page is
        // built gets it.
        Attach();
        Loaded += (_, _) =>
        {
            // Loaded can fire more than once, so this flag keeps handlers from being added twice.
            if (!listening)
            {
                shell.PropertyChanged += OnShellChanged;
                if (shell.OrbPin is { } pin)
                {
                    pin.Changed += OnOrbPinChanged;
                }
                if (railInset)
                {
                    ShellRail.Current.PropertyChanged += OnRailChanged;
                }
                listening = true;
                // Null until settings exist; Attach starts the model later if they arrive while
                // listening.
                ViewModel?.Start(Post);
            }
            ReflectRail();
            // Settings handed in later attach here, and any pending consent is
            // delivered with them.
            Attach();
            ViewModel?.ReflectOrbPin();
        };

        Unloaded += (_, _) =>
        {
            // Unloaded can arrive after the page is already loaded again, as when it is moved in
            // the tree; returning then keeps the subscriptions the live page still needs.
            if (!listening || IsLoaded)
            {
                return;
            }
            shell.PropertyChanged -= OnShellChanged;
            if (shell.OrbPin is { } pin)
            {
                pin.Changed -= OnOrbPinChanged;
            }
            ShellRail.Current.PropertyChanged -= OnRailChanged;
            ViewModel?.Stop();
            listening = false;
        };
    }

    private void OnRailChanged(object? sender, PropertyChangedEventArgs e) => ReflectRail();

    private void ReflectRail() =>
        Root.Margin = railInset ? ShellRail.Current.Padding : new Thickness(0);

    public DesktopControlSettingsViewModel? ViewModel { get; private set; }

    public bool InTree { get; }

    /// <summary>
    /// Builds the model once the settings exist. While none do, nothing is built
    /// and no consent is delivered.
    /// </summary>
    void Attach()
    {
        var next = shell.DesktopControlSettings;
        if (next is null)
        {
            return;
        }
        // The same settings instance keeps its model; a new one stops the old model before
        // replacing it.
        if (!ReferenceEquals(settings, next))
        {
            ViewModel?.Stop();
            settings = next;
            ViewModel = new DesktopControlSettingsViewModel(next, OpenUri, BuildFlags.DebugMenuEnabled)
            {
                OrbPin = shell.OrbPin,
            };
            // Past runs are a deep page in the outer shell.
            ViewModel.PastRunsRequested += () =>
                shell.Destination = ShellDestination.PastRuns;
            // A model built before Loaded is started by Loaded instead.
            if (listening)
            {
                ViewModel.Start(Post);
            }
            // The box is written back only on lost focus, so its text is set here for each new
            // model.
            PrimaryProjectBox.Text = ViewModel.PrimaryProject;
            // ViewModel raises no change notice, so the x:Bind bindings are refreshed by hand.
            Bindings.Update();
        }
        DeliverConsent();
    }

    void Post(Action action)
    {
        // Already on the UI thread, the action runs at once rather than after queued work.
        if (DispatcherQueue.HasThreadAccess)
        {
            action();
            return;
        }
        DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Normal, () => action());
    }

    void OnShellChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(ShellViewModel.PendingDesktopConsent):
                DeliverConsent();
                break;
            case nameof(ShellViewModel.DesktopControlSettings):
                // The settings may arrive after the page was built.
                Attach();
                break;
        }
    }

    /// <summary>
    /// Hands a pending consent to the model exactly once, and only while one exists.
    /// A second call (Loaded after OnShellChanged delivered) finds the slot empty.
    /// </summary>
    void DeliverConsent()
    {
        if (shell.PendingDesktopConsent == PendingConsent.None ||
            ViewModel is not { } model)
        {
            return;
        }
        model.RequestConsent(shell.TakeDesktopConsent());
    }

    /// <summary>
    /// UseShellExecute lets the OS open the URI with its default handler; .NET defaults it to
    /// false.
    /// </summary>
    static void OpenUri(string uri) => Process.Start(new ProcessStartInfo(uri)
    {
        UseShellExecute = true,
    });

    private void OnChangeChordClick(object sender, RoutedEventArgs e)
    {
        if (ViewModel is null)
        {
            return;
        }
        ViewModel.BeginRebindCommand.Execute(null);
        // Focus moves to the capture row so its key-downs reach OnChordKeyDown.
        ChordCapture.Focus(FocusState.Programmatic);
    }

    /// <summary>
    /// Captures the pressed chord. Modifier key-downs are swallowed, so only the
    /// finished chord rebinds; bare Esc abandons, every other bare key is refused
    /// by the result it comes back with.
    /// </summary>
    private void OnChordKeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (ViewModel is not { IsCapturingHotkey: true } model)
        {
            return;
        }
        // Every key is consumed while capturing so none routes on to parent handlers.
        e.Handled = true;
        if (e.Key == VirtualKey.Escape)
        {
            model.CancelRebindCommand.Execute(null);
            ClearFocus();
            return;
        }

        var chord = ChordKeys.Read(e.Key);
        if (chord is null)
        {
            return; // modifier down; the page waits for the chord to finish
        }
        // On any other result focus stays, so another chord can be tried.
        if (model.SubmitChord(chord) == HotkeyRebindResult.Applied)
        {
            ClearFocus();
        }
    }

    private void OnChordLostFocus(object sender, RoutedEventArgs e)
    {
        // Leaving the capture row abandons a rebind still in progress; with no capture running
        // this does nothing.
        if (ViewModel is { IsCapturingHotkey: true } model)
        {
            model.CancelRebindCommand.Execute(null);
        }
    }

    private void ClearFocus()
    {
        // Move focus off the capture affordance. Without this the finished capture
        // row stays focused and the focus border circles it, because that is the
        // last focus seen while the window is keyboard-engaged.
        ChordCapture.IsTabStop = false;
        Focus(FocusState.Programmatic);
        ChordCapture.IsTabStop = true;
    }

    private void OnPrimaryProjectLostFocus(object sender, RoutedEventArgs e)
    {
        if (ViewModel is { } model)
        {
            model.PrimaryProject = PrimaryProjectBox.Text;
        }
    }

    private void OnModelPlanPicked(object sender, object picked)
    {
        if (ViewModel is { } model && picked is string choice)
        {
            model.ModelPlanChoice = choice;
        }
    }

    private void OnOrbPinPicked(object sender, object picked)
    {
        if (ViewModel is { } model && picked is string choice)
        {
            model.OrbPinChoice = choice;
        }
    }

    /// <summary>
    /// The orb pin changed elsewhere; mirror it back off the delivering thread.
    /// </summary>
    private void OnOrbPinChanged() => DispatcherQueue.TryEnqueue(
        DispatcherQueuePriority.Normal, () => ViewModel?.ReflectOrbPin());

    private void OnMethodPicked(object sender, object picked)
    {
        if (ViewModel is { } model && picked is string choice)
        {
            model.MethodChoice = choice;
        }
    }

    private void OnMusicPicked(object sender, object picked)
    {
        if (ViewModel is { } model && picked is string choice)
        {
            model.MusicChoice = choice;
        }
    }

    private void OnDictationClick(object sender, RoutedEventArgs e) =>
        shell.Open(new NavTarget("personalize", "dictation"));
}

using H.NotifyIcon;
using H.NotifyIcon.Core;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Cortex.App.Island;
using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.App.WinUI;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;

namespace Cortex.App.Tray;

/// <summary>
/// The notification-area icon.
///
/// Left click or double-click opens the window; right click gives the menu.
/// A click on the balloon raises <see cref="BalloonClicked"/>.
/// </summary>
public sealed class TrayIcon : IDisposable
{
    private readonly TaskbarIcon _icon;
    /// <summary>
    /// Last recording state handed to the shell. Only the PropertyChanged handler changes it, so a
    /// repeated value queues no work.
    /// </summary>
    private bool _recording;
    // Alive while the tray is, so the menu can be raised at the cursor before
    // any other window is open.
    private readonly MenuHost _host = new MenuHost();
    // Icon creation and destruction are blocking Shell_NotifyIcon calls, so
    // every HICON change goes to one ordered worker off the UI thread.
    private readonly Cortex.Windows.Shell.TrayOrbIcons _orbs = new(BrandIcon("Cortex.ico"), BrandIcon("CortexRecording.ico"));
    private readonly object _shellGate = new();
    /// <summary>
    /// Tail of the ordered chain of shell calls. It is only replaced under _shellGate, so each new
    /// call is appended after the one before it.
    /// </summary>
    private Task _shellTold = Task.CompletedTask;

    public TrayIcon(ShellViewModel shell, Action open, Action quit)
    {
        var openCommand = new RelayCommand(open);
        // The same flyout serves right click and the Menu property. BuildMenu makes its own open
        // command.
        var menu = BuildMenu(shell, open, quit);
        Menu = menu;
        _icon = new TaskbarIcon
        {
            ToolTipText = "On-Device assistant for OEMs",
            // Right click shows the menu at the cursor.
            RightClickCommand = new RelayCommand(() => _host.Open(menu)),
            LeftClickCommand = openCommand,
            DoubleClickCommand = openCommand,
            // With the default 500 ms delay a single left click sits
            // unanswered for half a second before the window appears.
            NoLeftClickDelay = true,
            Icon = _orbs.For(false),
        };
        shell.PropertyChanged += (_, e) =>
        {
            // A null or empty property name means every property changed, so it is treated like
            // IsRecordingMeeting.
            if (e.PropertyName is not (null or "" or nameof(ShellViewModel.IsRecordingMeeting)))
            {
                return;
            }

            var recording = shell.IsRecordingMeeting;
            if (recording == _recording)
            {
                return;
            }

            _recording = recording;
            TellShell(recording);
        };
        // If the shell refuses, IsCreated stays false and the owner can call TryCreate again.
        TryCreate();
    }

    /// <summary>Hands the orb to the shell, ordered, off the UI thread.</summary>
    private void TellShell(bool recording)
    {
        // These values are read on the UI thread. The queued work uses only what it captured here.
        var tray = _icon.TrayIcon;
        var orb = _orbs.HandleFor(recording);
        var tip = recording
            ? "On-Device assistant for OEMs · Recording a meeting"
            : "On-Device assistant for OEMs";
        lock (_shellGate)
        {
            // With TaskContinuationOptions.None the next call runs even if the previous one
            // faulted or threw, so one failure does not stall later updates. The explicit default
            // scheduler keeps this work off the UI thread whatever scheduler is current.
            _shellTold = _shellTold.ContinueWith(_ =>
            {
                var began = Stopwatch.GetTimestamp();
                var outcome = "ok";
                try
                {
                    // Zero means a failed icon creation.
                    if (orb != IntPtr.Zero)
                    {
                        tray.UpdateIcon(orb);
                    }

                    // The tooltip is still updated when the orb handle is zero.
                    tray.UpdateToolTip(tip);
                }
                catch (InvalidOperationException exception)
                {
                    // Only InvalidOperationException is logged as an outcome here. Any other
                    // exception faults this step, and the chain still goes on.
                    outcome = "error error=" + exception.GetType().Name;
                }

                var ms = (int)Stopwatch.GetElapsedTime(began).TotalMilliseconds;
                // Sample line: "[tray] orb recording=true outcome=ok ms=3".
                Composition.AppLog.Write($"[tray] orb recording={(recording ? "true" : "false")} outcome={outcome} ms={ms}");
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
        }
    }

    public event Action? BalloonClicked;
    public bool IsCreated { get; private set; }

    public void TryCreate()
    {
        // The guard also keeps the balloon handler below from being attached twice.
        if (IsCreated)
        {
            return;
        }

        // ForceCreate makes the icon actually go in, rather than waiting on
        // Explorer's TaskbarCreated, which can arrive late or not at all.
        try
        {
            _icon.ForceCreate(false);
        }
        catch (InvalidOperationException exception)
        {
            Composition.AppLog.Write("[tray] the shell refused the icon: " + exception.Message);
            // Returning leaves IsCreated false, so a later call retries.
            return;
        }

        IsCreated = true;
        _icon.TrayIcon.MessageWindow.MouseEventReceived += (_, e) =>
        {
            // The balloon itself was clicked.
            if (e.MouseEvent == MouseEvent.BalloonToolTipClicked)
            {
                BalloonClicked?.Invoke();
            }
        };
    }

    public MenuFlyout Menu { get; }

    /// <summary>
    /// Builds the tray menu from the WpfMenu helpers.
    /// </summary>
    public static MenuFlyout BuildMenu(ShellViewModel shell, Action open, Action quit)
    {
        var openCommand = new RelayCommand(open);
        var menu = WpfMenu.Create();
        var openItem = WpfMenu.Item("Open", null, null);
        openItem.Command = openCommand;
        menu.Items.Add(openItem);
        // The text is empty until Opening sets it from the current state.
        var meeting = WpfMenu.Item(string.Empty, null, null);
        meeting.Command = new RelayCommand(() =>
        {
            if (!shell.IsRecordingMeeting)
            {
                // A recording starts with the window open.
                open();
            }

            shell.ToggleMeeting();
        });
        menu.Items.Add(meeting);
        var history = WpfMenu.Item("Run history", null, null);
        history.Command = shell.OpenPastRunsCommand;
        menu.Items.Add(history);
        var workOffline = WpfMenu.Toggle("Work offline", null);
        workOffline.Click += (_, _) => Cortex.App.Settings.WorkOfflineMenuItem.Toggle(shell.DesktopControlSettings);
        menu.Items.Add(workOffline);
        menu.Items.Add(WpfMenu.Separator());
        var quitItem = WpfMenu.Item("Quit", null, null);
        quitItem.Command = new RelayCommand(quit);
        menu.Items.Add(quitItem);
        // State is re-read every time the menu opens, so the items need no subscriptions of their
        // own.
        menu.Opening += (_, _) =>
        {
            var demoLocked = shell.IsDemoLocked;
            var entry = shell.Notes?.MeetingEntry ?? Cortex.Core.Features.Notetake.MeetingEntry.Closed;
            // A running recording keeps Stop visible even when the entry is Closed. Demo lock
            // hides the item in every case.
            meeting.Visibility = demoLocked || (!shell.IsRecordingMeeting && entry == Cortex.Core.Features.Notetake.MeetingEntry.Closed)
                ? Visibility.Collapsed
                : Visibility.Visible;
            meeting.Text = shell.IsRecordingMeeting ? "Stop recording" : "Record meeting";
            // Any entry other than LiveWorker, and not Closed, shows "Record meeting" disabled.
            meeting.IsEnabled = shell.IsRecordingMeeting || entry == Cortex.Core.Features.Notetake.MeetingEntry.LiveWorker;
            history.Visibility = demoLocked ? Visibility.Collapsed : Visibility.Visible;
            var item = Cortex.App.Settings.WorkOfflineMenuItem.For(shell.DesktopControlSettings);
            workOffline.IsChecked = item.IsChecked;
            workOffline.Visibility = !demoLocked && item.IsVisible ? Visibility.Visible : Visibility.Collapsed;
        };
        WpfMenu.Tighten(menu);
        return menu;
    }

    /// <summary>
    /// The menu's host: a window that exists only so a flyout has somewhere
    /// to be placed, sized to one pixel at the cursor. MenuFlyout cannot open
    /// without one.
    /// </summary>
    private sealed class MenuHost : IDisposable
    {
        private Microsoft.UI.Xaml.Window? _window;
        private Shared.FloatingWindow? _floating;
        private Grid? _root;

        public void Open(MenuFlyout menu)
        {
            // Built lazily on first open. Closed is subscribed only here, so it is attached once.
            // That holds because the tray always passes the same flyout.
            if (_window is null)
            {
                // Fully transparent, so the one-pixel host does not show.
                _root = new Grid { Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(global::Windows.UI.Color.FromArgb(0, 0, 0, 0)) };
                _window = new Microsoft.UI.Xaml.Window { Content = _root, Title = "On-Device assistant for OEMs" };
                _floating = new Shared.FloatingWindow(_window, chromeless: true);
                _floating.SetNoActivate(activationless: false);
                // Hide the host once the menu closes, including by Escape or
                // a click elsewhere.
                menu.Closed += (_, _) => _floating?.Hide();
            }

            // The host is one pixel at the cursor, on the screen under it.
            var screen = IslandScreens.UnderCursor();
            var cursor = IslandNative.CursorDips(screen.Scale);
            // One DIP square at the cursor, converted with the scale of the screen under it.
            IslandNative.Place(_floating.Hwnd, new IslandRect(cursor.X, cursor.Y, 1, 1), screen.Scale);
            _floating.ShowNoActivate();
            _window.Activate();

            void Show()
            {
                // The menu opens from the host's origin, which sits at the cursor.
                menu.ShowAt(_root, new FlyoutShowOptions
                {
                    Position = new global::Windows.Foundation.Point(0, 0),
                    Placement = FlyoutPlacementMode.TopEdgeAlignedLeft,
                });
            }

            // On the first open the root may not be loaded yet. While XamlRoot is null the flyout
            // has nothing to place against, so showing waits for Loaded.
            if (_root.XamlRoot is not null)
            {
                Show();
            }
            else
            {
                _root.Loaded += (_, _) => Show();
            }
        }

        /// <summary>
        /// Closes the host only if a menu was ever opened.
        /// </summary>
        public void Dispose() => _window?.Close();
    }

    public bool ShowBalloon(string title, string body)
    {
        // A refusal is reported rather than swallowed: the startup caller
        // relies on it to decide whether its onboarding marker is written.
        try
        {
            _icon.ShowNotification(
                title,
                body
            );
            return true;
        }
        catch (Exception exception)
        {
            Composition.AppLog.Write("[tray] balloon failed: " + exception.GetType().Name + ": " + exception.Message);
            return false;
        }
    }

    /// <summary>
    /// Null when the file is missing or unreadable. Size is the system small-icon size.
    /// </summary>
    private static Icon? BrandIcon(string file)
    {
        var size = Win32Dpi.SmallIconSize();
        try
        {
            return new Icon(Path.Combine(AppContext.BaseDirectory, file), size, size);
        }
        catch (Exception exception) when (exception is IOException or ArgumentException or UnauthorizedAccessException)
        {
            Composition.AppLog.Write($"[tray] icon={file} outcome=error {exception.GetType().Name}: {exception.Message}");
            return null;
        }
    }

    public void Dispose()
    {
        // Icon first, so the shell drops it before the host window and the orb handles go away.
        _icon.Dispose();
        _host.Dispose();
        // The orbs go only after every queued shell call has run.
        lock (_shellGate)
        {
            _shellTold = _shellTold.ContinueWith(_ => _orbs.Dispose(), System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
        }
    }
}

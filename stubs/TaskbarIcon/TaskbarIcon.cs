// Stand-in for H.NotifyIcon.WinUI's TaskbarIcon (that package is not served here): the members
// Cortex's tray uses, handed on to the served H.NotifyIcon core TrayIcon.
using System.Drawing;
using System.Windows.Input;
using H.NotifyIcon.Core;
using H.NotifyIcon.EfficiencyMode;

namespace H.NotifyIcon;

/// <summary>
/// The notification-area icon: its picture, tool tip and click commands, over the core tray icon.
/// </summary>
public sealed class TaskbarIcon : IDisposable
{
    private Icon? icon;
    private string toolTipText = string.Empty;
    // Cancels a single click's wait when the double click arrives.
    private CancellationTokenSource? pendingLeftClick;

    public TaskbarIcon()
    {
        TrayIcon = new TrayIcon();
        TrayIcon.MessageWindow.MouseEventReceived += OnMouseEvent;
    }

    /// <summary>The core tray icon this stands on.</summary>
    public TrayIcon TrayIcon { get; }

    public string ToolTipText
    {
        get => toolTipText;
        set
        {
            toolTipText = value;
            TrayIcon.ToolTip = value;
            if (TrayIcon.IsCreated)
                TrayIcon.UpdateToolTip(value);
        }
    }

    public Icon? Icon
    {
        get => icon;
        set
        {
            icon = value;
            var handle = value?.Handle ?? IntPtr.Zero;
            TrayIcon.Icon = handle;
            if (TrayIcon.IsCreated)
                TrayIcon.UpdateIcon(handle);
        }
    }

    public ICommand? LeftClickCommand { get; set; }

    public ICommand? DoubleClickCommand { get; set; }

    public ICommand? RightClickCommand { get; set; }

    /// <summary>Runs a left click at once instead of waiting out the double-click time first.</summary>
    public bool NoLeftClickDelay { get; set; }

    /// <summary>Puts the icon in the notification area now, and optionally lets the process run in efficiency mode.</summary>
    public void ForceCreate(bool enablesEfficiencyMode = true)
    {
        TrayIcon.Create();
        if (enablesEfficiencyMode)
            EfficiencyModeUtilities.SetEfficiencyMode(true);
    }

    public void ShowNotification(string title, string message) =>
        TrayIcon.ShowNotification(title, message);

    private void OnMouseEvent(object? sender, MessageWindow.MouseEventReceivedEventArgs e)
    {
        switch (e.MouseEvent)
        {
            case MouseEvent.IconLeftMouseUp:
                if (NoLeftClickDelay)
                {
                    Run(LeftClickCommand);
                }
                else
                {
                    pendingLeftClick?.Cancel();
                    var wait = pendingLeftClick = new CancellationTokenSource();
                    var context = SynchronizationContext.Current;
                    _ = Task.Delay(DoubleClickTime(), wait.Token).ContinueWith(delay =>
                    {
                        if (delay.IsCanceled) return;
                        if (context is null) Run(LeftClickCommand);
                        else context.Post(_ => Run(LeftClickCommand), null);
                    }, TaskScheduler.Default);
                }
                break;
            case MouseEvent.IconLeftDoubleClick:
                pendingLeftClick?.Cancel();
                Run(DoubleClickCommand);
                break;
            case MouseEvent.IconRightMouseUp:
                Run(RightClickCommand);
                break;
        }
    }

    private static void Run(ICommand? command)
    {
        if (command?.CanExecute(null) == true)
            command.Execute(null);
    }

    private static TimeSpan DoubleClickTime() =>
        OperatingSystem.IsWindows() ? TimeSpan.FromMilliseconds(GetDoubleClickTime()) : TimeSpan.FromMilliseconds(500);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern uint GetDoubleClickTime();

    public void Dispose()
    {
        pendingLeftClick?.Cancel();
        TrayIcon.MessageWindow.MouseEventReceived -= OnMouseEvent;
        TrayIcon.Dispose();
    }
}

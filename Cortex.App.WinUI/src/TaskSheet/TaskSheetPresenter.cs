using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Windows.Graphics;

namespace Cortex.App.TaskSheet;

/// <summary>
/// Brings the task sheet's window up for the runner's sheet: beside the main window while that shows,
/// else centred on the display's work area. The window is made on first show and again after it closes.
/// </summary>
public sealed class TaskSheetPresenter
{
    private const int Gap = 12;

    private readonly Window main;
    private readonly Func<bool> mainVisible;
    private readonly RunnerTaskSheet sheet;
    private TaskSheetWindow? window;

    public TaskSheetPresenter(Window main, Func<bool> mainVisible, RunnerTaskSheet sheet)
    {
        this.main = main;
        this.mainVisible = mainVisible;
        this.sheet = sheet;
    }

    public event Action? DesktopControlRequested;

    public event Action? SettingsRequested;

    public void Show()
    {
        var shown = window ??= Open();
        if (mainVisible())
        {
            var at = main.AppWindow.Position;
            var size = main.AppWindow.Size;
            var area = DisplayArea.GetFromWindowId(main.AppWindow.Id, DisplayAreaFallback.Nearest).WorkArea;
            var width = shown.AppWindow.Size.Width;
            // Right of the main window where it fits, else inside its right edge.
            var x = at.X + size.Width + Gap + width <= area.X + area.Width
                ? at.X + size.Width + Gap
                : Math.Max(area.X, at.X + size.Width - width - Gap);
            shown.AppWindow.Move(new PointInt32(x, Math.Max(area.Y, at.Y + Gap)));
        }
        else
        {
            shown.CenterOn(DisplayArea.Primary.WorkArea);
        }
        shown.Activate();
    }

    private TaskSheetWindow Open()
    {
        var opened = new TaskSheetWindow(sheet);
        opened.DesktopControlRequested += () => DesktopControlRequested?.Invoke();
        opened.SettingsRequested += () => SettingsRequested?.Invoke();
        opened.Closed += (_, _) =>
        {
            if (ReferenceEquals(window, opened))
            {
                window = null;
            }
        };
        return opened;
    }
}

/*
 * Shows an ITaskSheet's Snapshot in a small fixed-width window and turns the person's clicks back
 * into calls on the sheet. Reflect reads one snapshot and names its phase. It shows only the lines
 * that phase uses, and rebuilds the answer buttons, each bound to a sheet method. Changed events
 * are queued onto the window's dispatcher when they arrive on another thread. The two links only
 * raise events for the host to act on.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.Graphics;

namespace Cortex.App.TaskSheet;

/// <summary>
/// The desktop task sheet's own small window: the task's goal, what it is doing, the plan or step
/// waiting for an OK, how it ended, and the person's answers.
/// </summary>
public sealed class TaskSheetWindow : Window
{
    /// <summary>
    /// Used as both the width the content is measured at and the window width passed to Resize.
    /// </summary>
    private const int SheetWidth = 420;

    private readonly ITaskSheet sheet;
    private readonly StackPanel root = new() { Spacing = 8, Padding = new Thickness(16) };
    private readonly TextBlock phase = new() { FontSize = 12, Opacity = 0.7 };
    private readonly TextBlock goal = new() { FontSize = 18, TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock activity = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock prompt = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock summary = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock error = new() { TextWrapping = TextWrapping.Wrap };
    private readonly StackPanel answers = new() { Orientation = Orientation.Horizontal, Spacing = 8 };
    private readonly StackPanel links = new() { Orientation = Orientation.Horizontal, Spacing = 8 };

    public TaskSheetWindow(ITaskSheet sheet)
    {
        this.sheet = sheet;
        Title = "Cortex task";
        root.Children.Add(phase);
        root.Children.Add(goal);
        root.Children.Add(activity);
        root.Children.Add(prompt);
        root.Children.Add(summary);
        root.Children.Add(error);
        root.Children.Add(answers);
        var desktop = new HyperlinkButton { Content = "Desktop control" };
        desktop.Click += (_, _) => DesktopControlRequested?.Invoke();
        var settings = new HyperlinkButton { Content = "Settings" };
        settings.Click += (_, _) => SettingsRequested?.Invoke();
        links.Children.Add(desktop);
        links.Children.Add(settings);
        root.Children.Add(links);
        Content = root;
        sheet.Changed += OnChanged;
        // Unsubscribing on Closed leaves the sheet holding no handler that points at a closed
        // window.
        Closed += (_, _) => sheet.Changed -= OnChanged;
        Reflect();
        // The height is set only here, at no less than 160. Later Reflects change the content but
        // do not resize the window.
        AppWindow.Resize(new SizeInt32(SheetWidth, (int)Math.Max(160, ContentHeight)));
    }

    /// <summary>The height the sheet's content asks for at the sheet's width, in view units.</summary>
    public double ContentHeight
    {
        get
        {
            // Measuring at the sheet's width with unlimited height returns the height the content
            // asks for right now.
            root.Measure(new global::Windows.Foundation.Size(SheetWidth, double.PositiveInfinity));
            return root.DesiredSize.Height;
        }
    }

    public event Action? DesktopControlRequested;

    public event Action? SettingsRequested;

    /// <summary>Centres the window on this area of the screen.</summary>
    public void CenterOn(RectInt32 area)
    {
        var size = AppWindow.Size;
        // Uses the window's current size. Example: area (0, 0, 1920, 1080) and size 420×300 give
        // (750, 390).
        AppWindow.Move(new PointInt32(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2));
    }

    private void OnChanged()
    {
        if (DispatcherQueue.HasThreadAccess)
        {
            Reflect();
        }
        else
        {
            DispatcherQueue.TryEnqueue(Reflect);
        }
    }

    private void Reflect()
    {
        // Reading the snapshot once keeps every line and button drawn from the same state.
        var now = sheet.Snapshot;
        // Finished is split by Succeeded. Any phase not listed gets an empty label.
        phase.Text = now.Phase switch
        {
            TaskPhase.Idle => "No task",
            TaskPhase.Composing => "Writing the plan",
            TaskPhase.AwaitingApproval => "Waiting for your OK on the plan",
            TaskPhase.Running => "Running",
            TaskPhase.AwaitingStep => "Waiting for your OK on this step",
            TaskPhase.Finished => now.Succeeded ? "Done" : "Not done",
            _ => "",
        };
        Line(goal, now.Goal);
        // Each line is gated by phase, so text left from an earlier phase stays hidden. For
        // example, the summary and error show only once Finished.
        Line(activity, now.Phase is TaskPhase.Running or TaskPhase.Composing ? now.Activity : null);
        Line(prompt, now.Phase == TaskPhase.AwaitingStep ? now.StepPrompt : null);
        Line(summary, now.Phase == TaskPhase.Finished ? now.Summary : null);
        Line(error, now.Phase == TaskPhase.Finished ? now.ErrorMessage : null);
        // Rebuilt every time. Idle matches no case, so it shows no buttons.
        answers.Children.Clear();
        switch (now.Phase)
        {
            case TaskPhase.AwaitingApproval:
                answers.Children.Add(Answer("Approve", sheet.ApprovePlan));
                answers.Children.Add(Answer("Decline", sheet.DeclinePlan));
                break;
            case TaskPhase.AwaitingStep:
                answers.Children.Add(Answer("Allow", sheet.ApproveStep));
                answers.Children.Add(Answer("Don't allow", sheet.DeclineStep));
                answers.Children.Add(Answer("Stop", sheet.Stop));
                break;
            case TaskPhase.Composing or TaskPhase.Running:
                answers.Children.Add(Answer("Stop", sheet.Stop));
                break;
            case TaskPhase.Finished:
                // Dismiss tells the sheet and also hides this window itself.
                answers.Children.Add(Answer("Dismiss", () =>
                {
                    sheet.Dismiss();
                    AppWindow.Hide();
                }));
                break;
        }
    }

    private static void Line(TextBlock block, string? text)
    {
        block.Text = text ?? "";
        block.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
    }

    private static Button Answer(string label, Action act)
    {
        var button = new Button { Content = label };
        button.Click += (_, _) => act();
        return button;
    }
}

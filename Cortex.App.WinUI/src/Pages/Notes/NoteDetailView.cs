/*
 * Shows a note's action items, transcript turns and speakers, with handlers for copying,
 * exporting, renaming speakers, editing, and jumping to moments. The static helpers are used by
 * bindings to turn flags into brushes, strikethrough, column widths and grid positions. Most
 * handlers read the clicked element's DataContext and forward to the view model. One timer and the
 * `flashing` field together restore a copy button's label after a short "Copied!" flash. The view
 * model's TurnShown subscription is removed when the control unloads.
 */
namespace Cortex.App.Pages.Notes;

using System;
using System.Globalization;
using System.Linq;
using Cortex.App.Shared;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.Windows.Storage.Pickers;
using global::Windows.Storage;
using VirtualKey = global::Windows.System.VirtualKey;

/// The note's record: a notepad and a transcript.
public sealed partial class NoteDetailView : UserControl
{
    private const string CopiedText = "Copied!";

    private readonly DispatcherQueueTimer copyFlash;
    private Button? flashing;

    public NoteDetailView(NoteDetailViewModel viewModel)
    {
        this.ViewModel = viewModel;
        this.InitializeComponent();
        // The timer is taken from the current thread's dispatcher queue, so the constructor must
        // run on the UI thread.
        this.copyFlash = DispatcherQueue.GetForCurrentThread().CreateTimer();
        this.copyFlash.Interval = TimeSpan.FromSeconds(1.5);
        this.copyFlash.IsRepeating = false;
        // One-shot tick: puts the view model's copy label back on the button that last flashed,
        // then clears the reference.
        this.copyFlash.Tick += (_, _) =>
        {
            if (this.flashing is not null)
            {
                this.flashing.Content = this.ViewModel.CopyLabel;
            }

            this.flashing = null;
        };
        this.ViewModel.TurnShown += this.OnTurnShown;
        this.Unloaded += (_, _) => this.ViewModel.TurnShown -= this.OnTurnShown;
    }

    public NoteDetailViewModel ViewModel { get; }

    /// <summary>
    /// A fixed culture keeps upper-casing the same whatever the user's culture is.
    /// </summary>
    public static string Upper(string text) =>
        text.ToUpper(CultureInfo.GetCultureInfo("en-US"));

    public static Brush CheckFill(bool done) =>
        done ? Ink.Resource("TextSecondaryBrush") : new SolidColorBrush(Microsoft.UI.Colors.Transparent);

    public static Brush ItemInk(bool done) =>
        Ink.Resource(done ? "TextSecondaryBrush" : "TextPrimaryBrush");

    public static global::Windows.UI.Text.TextDecorations Struck(bool done) =>
        done ? global::Windows.UI.Text.TextDecorations.Strikethrough : global::Windows.UI.Text.TextDecorations.None;

    public static Brush TurnFill(bool highlighted) =>
        highlighted ? Ink.Resource("SurfaceBrush") : new SolidColorBrush(Microsoft.UI.Colors.Transparent);

    public static Brush ClockInk(bool highlighted) =>
        Ink.Resource(highlighted ? "TextPrimaryBrush" : "TextSecondaryBrush");

    /// <summary>
    /// A zero width collapses the column, hiding the due-date cell without removing it from the
    /// template.
    /// </summary>
    public static GridLength DueWidth(bool shown) => new(shown ? 96 : 0);

    public static GridLength SaidAtWidth(bool shown) => new(shown ? 72 : 0);

    /// <summary>
    /// When the first element is hidden, the next one moves into column 0: SecondColumn(false) is
    /// 0, SecondColumn(true) is 1.
    /// </summary>
    public static int SecondColumn(bool firstShown) => firstShown ? 1 : 0;

    /// <summary>
    /// If the neighbouring element is hidden, this one spans both columns (2). Otherwise it keeps
    /// one column.
    /// </summary>
    public static int ColumnsSpanned(bool otherShown) => otherShown ? 1 : 2;

    private void OnCopy(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button)
        {
            return;
        }

        var text = this.ViewModel.CopyText();
        // Nothing flashes if there is no text or the clipboard write fails.
        if (string.IsNullOrEmpty(text) || !ClipboardText.TrySet(text))
        {
            return;
        }

        button.Content = CopiedText;
        this.flashing = button;
        // Stop then Start restarts the countdown, so a repeated copy keeps "Copied!" for a full
        // 1.5 seconds.
        this.copyFlash.Stop();
        this.copyFlash.Start();
    }

    private void OnToggleItem(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button ||
            button.DataContext is not NoteActionRow row)
        {
            return;
        }

        // The focus state is read before toggling, because the row's container may be replaced
        // afterwards.
        var focus = button.FocusState;
        this.ViewModel.ToggleActionItemAsync(row);
        // Focus is restored only if the button had it, and with the same kind (keyboard, pointer
        // or programmatic).
        if (focus != FocusState.Unfocused)
        {
            this.RefocusCheck(row.Id, focus);
        }
    }

    /// <summary>
    /// Queued at low priority so it runs after the list has updated its containers.
    /// </summary>
    private void RefocusCheck(string itemId, FocusState focus) => this.DispatcherQueue.TryEnqueue(
        DispatcherQueuePriority.Low,
        () =>
        {
            // Rows are matched by Id, not by reference, so a replaced row object is still found.
            // Index -1 means the row is gone.
            var index = this.ViewModel.ActionRows.Select(row => row.Id).ToList().IndexOf(itemId);
            if (index < 0 || this.ActionRowsList.ContainerFromIndex(index) is not { } container)
            {
                return;
            }

            FirstButton(container)?.Focus(focus);
        });

    /// <summary>
    /// Depth-first, pre-order search of the visual tree. Returns the first Button found, or null if
    /// the subtree has none.
    /// </summary>
    private static Button? FirstButton(DependencyObject parent)
    {
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is Button button)
            {
                return button;
            }

            if (FirstButton(child) is { } nested)
            {
                return nested;
            }
        }

        return null;
    }

    private async void OnOpenLink(object sender, RoutedEventArgs e)
    {
        // Opens only when the row has a link with a non-empty absolute URI.
        if (sender is Button { DataContext: NoteActionRow { Link.AbsoluteUri: { Length: > 0 } url } })
        {
            AppToast.Open(url);
        }
    }

    private void OnShowItemMoment(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: NoteActionRow { AtMs: { } atMs } })
        {
            this.ViewModel.ShowMoment(atMs);
        }
    }

    private void OnShowLineMoment(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: NoteLine { AtMs: { } atMs } })
        {
            this.ViewModel.ShowMoment(atMs);
        }
    }

    /// <summary>
    /// Scrolls the turn so it sits about 30% down from the top of the viewport, after its container
    /// exists.
    /// </summary>
    private void OnTurnShown(NoteTurn turn) =>
        this.DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, () =>
            (this.TurnsList.ContainerFromItem(turn) as UIElement)?.StartBringIntoView(
                new BringIntoViewOptions { VerticalAlignmentRatio = 0.3, AnimationDesired = true }));

    private void OnRenameSpeaker(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: NoteSpeaker speaker })
        {
            this.ViewModel.RenameSpeakerCommand.Execute(speaker);
        }
    }

    /// <summary>
    /// Only Enter and Escape are marked handled. Other keys pass through so normal typing works.
    /// </summary>
    private void OnEditKeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key == VirtualKey.Enter)
        {
            this.ViewModel.SaveEditCommand.Execute(null);
        }
        else if (e.Key == VirtualKey.Escape)
        {
            this.ViewModel.CancelEditCommand.Execute(null);
        }
        else
        {
            return;
        }

        e.Handled = true;
    }

    private async void OnExport(object sender, RoutedEventArgs e)
    {
        // The picker is tied to the hosting window. It falls back to a default id when there is no
        // XamlRoot.
        var picker = new FileSavePicker(this.XamlRoot?.ContentIslandEnvironment.AppWindowId ?? default)
        {
            SuggestedFileName = this.ViewModel.SuggestedFileName,
        };
        picker.FileTypeChoices.Add("Markdown", [".md"]);

        // A cancelled picker yields no file, so no export or toast happens.
        if (await picker.PickSaveFileAsync() is { Path: { Length: > 0 } path })
        {
            var (ok, failure) = await this.ViewModel.ExportAsync(path);
            // On success the toast shows just the file name. On failure it shows the view model's
            // failure text.
            AppToast.Show(
                "Export note",
                ok ? System.IO.Path.GetFileName(path) : failure);
        }
    }
}

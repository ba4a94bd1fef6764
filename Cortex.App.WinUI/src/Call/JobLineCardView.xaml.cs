/*
 * Shows a transcript entry's job: setting Entry moves the PropertyChanged subscription from the
 * old entry's job to the new one, makes the job the card's data context, and recolors the status
 * line, which every later change to the job recolors again.
 */
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Call;

/// <summary>A background job's line: its title, where it stands, and what it found.</summary>
public sealed partial class JobLineCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(JobLineCardView),
        new PropertyMetadata(null, (d, e) => ((JobLineCardView)d).Reflect(e.OldValue as TranscriptEntry)));

    public JobLineCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    /// <summary>The job the entry carries.</summary>
    public JobLineViewModel? Job => Entry?.Payload as JobLineViewModel;

    /// <summary>The status line's ink: accent while running, warning while waiting, secondary once settled.</summary>
    public static Brush SubstatusInk(bool running, bool waiting) =>
        CardText.Ink(waiting ? "WarningBrush" : running ? "AccentBrush" : "TextSecondaryBrush");

    private void Reflect(TranscriptEntry? old)
    {
        // Unhooking the previous job keeps a reused card from recoloring on changes to a job it no
        // longer shows.
        if (old?.Payload is JobLineViewModel oldJob)
        {
            oldJob.PropertyChanged -= OnJobChanged;
        }

        if (Job is { } job)
        {
            job.PropertyChanged += OnJobChanged;
        }

        Root.DataContext = Job;
        // Waiting is passed as false, so the ink is accent while the job is active and secondary
        // otherwise, including when the entry carries no job.
        Status.Foreground = SubstatusInk(Job?.IsActive == true, false);
    }

    private void OnJobChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) =>
        Status.Foreground = SubstatusInk(Job?.IsActive == true, false);
}

using System.ComponentModel;
using Cortex.App.ViewModels;
using Cortex.Core.Analytics;
using Cortex.Wire.Analytics;

namespace Cortex.App.Screens;

/// <summary>
/// Counts a screen view each time the shell lands somewhere new: its destination, or the kind of detail
/// it shows. The screen it starts on counts once; the same screen again counts nothing.
/// </summary>
public sealed class ScreenViewObserver : IDisposable
{
    private readonly ShellViewModel shell;
    private readonly IAnalytics analytics;
    private string? last;

    public ScreenViewObserver(ShellViewModel shell, IAnalytics analytics)
    {
        this.shell = shell;
        this.analytics = analytics;
        shell.PropertyChanged += OnChanged;
        Count();
    }

    /// <summary>The screen the shell shows: its destination, or for a detail the detail's kind.</summary>
    public static string Screen(ShellDestination destination, string? detailKind) =>
        destination == ShellDestination.Detail && detailKind is { Length: > 0 } kind
            ? kind
            : destination.ToString().ToLowerInvariant();

    public void Dispose() => shell.PropertyChanged -= OnChanged;

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is null or "" or nameof(ShellViewModel.Destination) or nameof(ShellViewModel.DetailTarget))
            Count();
    }

    private void Count()
    {
        var screen = Screen(shell.Destination, shell.DetailTarget?.Kind);
        if (screen == last) return;
        last = screen;
        analytics.Track(AnalyticsEvent.ScreenViewed, AnalyticsProperty.Enum("screen", screen));
    }
}

using System.ComponentModel;
using Microsoft.UI.Xaml;

namespace Cortex.App.Shell;

/// <summary>
/// The room the Studio rail takes at the window's left, which the pages keep clear: the shell sets
/// <see cref="Padding"/> as the rail moves, and the pages follow <see cref="INotifyPropertyChanged.PropertyChanged"/>.
/// </summary>
public sealed class ShellRail : INotifyPropertyChanged
{
    private Thickness padding;

    /// <summary>The one rail of the Studio window.</summary>
    public static ShellRail Current { get; } = new();

    public event PropertyChangedEventHandler? PropertyChanged;

    public Thickness Padding
    {
        get => padding;
        set
        {
            if (padding == value) return;
            padding = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Padding)));
        }
    }
}

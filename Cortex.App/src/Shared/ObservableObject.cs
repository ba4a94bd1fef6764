using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cortex.App.Shared;

/// <summary>The base of every view model: raises PropertyChanged by name.</summary>
public abstract class ObservableObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected void Raise([CallerMemberName] string? name = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    /// <summary>Raises every property at once (an empty name), for a view that re-reads the whole model.</summary>
    protected void RaiseAll() => Raise(string.Empty);

    /// <summary>Raises every property at once, each listener guarded: one that throws is logged under <paramref name="what"/>.</summary>
    protected void RaiseAllGuarded(string what, Action<string>? log)
    {
        var args = new PropertyChangedEventArgs(string.Empty);
        CrashGuard.Notify(what, PropertyChanged, handler => handler(this, args), log);
    }

    /// <summary>Stores the value and raises its name; false, and nothing raised, when it is unchanged.</summary>
    protected bool Set<T>(ref T field, T value, [CallerMemberName] string? name = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        field = value;
        Raise(name);
        return true;
    }
}

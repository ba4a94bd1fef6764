/*
 * ICommand implementations that run an action only while an optional condition holds. One reads no
 * parameter or an untyped one, and the generic one casts the bound parameter to T. Neither raises
 * CanExecuteChanged by itself; callers must call RaiseCanExecuteChanged.
 */
using System.Windows.Input;

namespace Cortex.App.Shared;

/// <summary>A command that runs an action while its condition holds.</summary>
public sealed class RelayCommand : ICommand
{
    private readonly Action<object?> execute;
    private readonly Func<object?, bool>? canExecute;

    public RelayCommand(Action execute, Func<bool>? canExecute = null)
    {
        // Wraps the parameterless delegates so they ignore whatever parameter is bound.
        this.execute = _ => execute();
        this.canExecute = canExecute is null ? null : _ => canExecute();
    }

    /// <summary>A command whose action and condition read the bound parameter.</summary>
    public RelayCommand(Action<object?> execute, Func<object?, bool>? canExecute = null)
    {
        this.execute = execute;
        this.canExecute = canExecute;
    }

    public event EventHandler? CanExecuteChanged;

    /// <summary>
    /// With no condition the command can always run.
    /// </summary>
    public bool CanExecute(object? parameter) => canExecute?.Invoke(parameter) ?? true;

    public void Execute(object? parameter)
    {
        // The condition is checked again here, so calling Execute while it is false does nothing.
        if (CanExecute(parameter)) execute(parameter);
    }

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}

/// <summary>A command whose action takes the bound parameter.</summary>
public sealed class RelayCommand<T>(Action<T> execute, Func<T, bool>? canExecute = null) : ICommand
{
    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => canExecute?.Invoke(Cast(parameter)) ?? true;

    public void Execute(object? parameter)
    {
        if (CanExecute(parameter)) execute(Cast(parameter));
    }

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Null or a wrongly typed parameter becomes default(T): a string bound to a
    /// RelayCommand&lt;int&gt; arrives as 0.
    /// </summary>
    static T Cast(object? parameter) => parameter is T value ? value : default!;
}

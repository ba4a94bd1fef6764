using System.ComponentModel;
using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// <summary>
/// A view built in code shows its view model now and again on each change while it is loaded, on its own thread; its
/// unloading stops listening, so a view that has left the tree is not kept by its view model.
/// </summary>
public static class LoadedReflect
{
    public static void Attach(FrameworkElement view, INotifyPropertyChanged viewModel, Action reflect)
    {
        void OnChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (!view.DispatcherQueue.HasThreadAccess)
            {
                view.DispatcherQueue.TryEnqueue(() => reflect());
                return;
            }
            reflect();
        }

        view.Loaded += (_, _) =>
        {
            viewModel.PropertyChanged -= OnChanged;
            viewModel.PropertyChanged += OnChanged;
            reflect();
        };
        view.Unloaded += (_, _) =>
        {
            if (!view.IsLoaded)
            {
                viewModel.PropertyChanged -= OnChanged;
            }
        };
        reflect();
    }
}

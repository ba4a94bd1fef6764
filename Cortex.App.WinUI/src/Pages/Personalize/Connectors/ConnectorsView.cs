/*
 * Lists a ConnectorsViewModel's apps as rows and rebuilds the whole list from ViewModel.Rows on
 * every property change, queuing onto the UI thread when a change is raised elsewhere. Each row
 * shows the app name, a state line and, for an app that is not connected, a Connect button that
 * passes the name to AskToConnect. The constructor also hands the view and its view model together
 * to PersonalizeScreens.HoldWhileShown.
 */
using System.ComponentModel;
using Cortex.Core.Features.Connectors;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Connectors;

/// <summary>The connected apps page, built in code: each app with its state, and Connect for one that is not connected.</summary>
public sealed class ConnectorsView : UserControl
{
    private readonly StackPanel rows = new() { Spacing = 8 };

    public ConnectorsView(ConnectorsViewModel viewModel)
    {
        ViewModel = viewModel;
        Content = new StackPanel
        {
            Spacing = 12,
            Children = { new TextBlock { Text = PersonalizeText.ConnectedApps, FontSize = 20 }, rows },
        };
        viewModel.PropertyChanged += OnChanged;
        PersonalizeScreens.HoldWhileShown(this, viewModel);
        Show();
    }

    public ConnectorsViewModel ViewModel { get; }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (DispatcherQueue.HasThreadAccess) Show();
        else DispatcherQueue.TryEnqueue(Show);
    }

    private void Show()
    {
        // Clearing first means each call replaces every row. An empty Rows list gets a single
        // placeholder line instead.
        rows.Children.Clear();
        if (ViewModel.Rows.Count == 0)
        {
            rows.Children.Add(new TextBlock { Text = PersonalizeText.TreeNoApps });
            return;
        }
        foreach (var row in ViewModel.Rows) rows.Children.Add(Row(row));
    }

    private UIElement Row(ConnectorRow row)
    {
        // NeedsReauth takes precedence over IsConnected. When neither is set, state is null and
        // the second line falls back to Example, then to "". For example, a connected row that
        // needs reauth shows the needs-sign-in text.
        var state = row.NeedsReauth ? PersonalizeText.AppsStateNeedsSignIn
            : row.IsConnected ? PersonalizeText.AppsStateConnected : null;
        var line = new Grid { ColumnSpacing = 8 };
        line.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        line.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        line.Children.Add(new StackPanel
        {
            Children =
            {
                new TextBlock { Text = row.Name },
                new TextBlock { Text = state ?? row.Example ?? "", Opacity = 0.7 },
            },
        });
        // The button sits in the Auto-width column 1, right of the name. It is only added when
        // IsConnected is false, whatever NeedsReauth says.
        if (!row.IsConnected)
        {
            var connect = new Button { Content = string.Format(PersonalizeText.CatalogConnectApp, row.Name) };
            // Each lambda captures its own row, so every button asks to connect the app on its own
            // line.
            connect.Click += (_, _) => ViewModel.AskToConnect(row.Name);
            Grid.SetColumn(connect, 1);
            line.Children.Add(connect);
        }
        return line;
    }
}

/*
 * Shows a LocalMcpViewModel's servers and drives its add-server dialog. The constructor builds a
 * fixed page once. While the page is loaded, each change on the local view model is queued onto
 * the UI thread and then either rebuilds the server rows or opens, refills or closes a single
 * ContentDialog. The dialog's content is rebuilt from scratch on every dialog-related change.
 * DialogContent picks the form it shows from IsAddingUrl, IsConsenting and Chosen, and every field
 * writes straight back to the view model.
 */
using System.ComponentModel;
using Cortex.Core.Features.Mcp;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Mcp;

/// <summary>The MCP connections page: the "On this computer" section with its servers, and the add-command
/// dialog with the common servers and the chosen one's form.</summary>
public sealed class McpConnectionsView : UserControl
{
    private readonly StackPanel servers = new() { Spacing = 4 };
    private readonly TextBlock empty = new() { Text = LocalMcpText.Empty, TextWrapping = TextWrapping.Wrap };
    /// <summary>
    /// The open add dialog, or null. ShowDialog creates at most one at a time, and its Closed
    /// handler sets this back to null.
    /// </summary>
    private ContentDialog? dialog;

    public McpConnectionsView(McpConnectionsViewModel viewModel)
    {
        ViewModel = viewModel;
        var local = viewModel.Local;
        var section = new StackPanel { Spacing = 8 };
        section.Children.Add(new TextBlock { Text = local.Intro, TextWrapping = TextWrapping.Wrap });
        section.Children.Add(empty);
        section.Children.Add(servers);
        section.Children.Add(new TextBlock { Text = local.Limits, TextWrapping = TextWrapping.Wrap });
        var add = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        add.Children.Add(new Button { Content = local.AddUrlLabel, Command = local.AddUrlCommand });
        add.Children.Add(new Button { Content = local.AddCommandLabel, Command = local.AddCommandCommand });
        section.Children.Add(add);
        var page = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        page.Children.Add(new TextBlock { Text = viewModel.Title, FontSize = 20, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
        page.Children.Add(new TextBlock { Text = viewModel.Hint, TextWrapping = TextWrapping.Wrap });
        // The section starts expanded.
        page.Children.Add(new WpfExpander { Header = local.Section, IsExpanded = true, Body = section });
        Content = new ScrollViewer { Content = page };
        // Followed while the page is in a window, so a closed page leaves the view model alone.
        Loaded += (_, _) =>
        {
            local.PropertyChanged += OnLocalChanged;
            ShowServers();
        };
        Unloaded += (_, _) => local.PropertyChanged -= OnLocalChanged;
    }

    public McpConnectionsViewModel ViewModel { get; }

    /// <summary>
    /// The work is always queued, even on the UI thread, so it runs after the current change has
    /// finished. Property names not listed here, such as Url or Command, are ignored, so typing
    /// into the form never rebuilds the dialog under the cursor.
    /// </summary>
    private void OnLocalChanged(object? sender, PropertyChangedEventArgs e) => DispatcherQueue.TryEnqueue(() =>
    {
        switch (e.PropertyName)
        {
            case nameof(LocalMcpViewModel.Servers):
                ShowServers();
                break;
            case nameof(LocalMcpViewModel.IsAdding):
            case nameof(LocalMcpViewModel.Chosen):
            case nameof(LocalMcpViewModel.IsConsenting):
            case nameof(LocalMcpViewModel.IsAddingUrl):
            case nameof(LocalMcpViewModel.Problem):
                ShowDialog();
                break;
        }
    });

    private void ShowServers()
    {
        var local = ViewModel.Local;
        empty.Visibility = local.IsEmpty ? Visibility.Visible : Visibility.Collapsed;
        // Every call rebuilds all server rows from local.Servers. A row's text looks like
        // "<command> · <badge> · Stopped".
        servers.Children.Clear();
        foreach (var row in local.Servers)
        {
            var line = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
            line.Children.Add(new TextBlock
            {
                Text = row.Server.Config.Command + " · " + row.Badge + " · " + (row.IsRunning ? "Running" : "Stopped"),
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
            });
            // One command serves both actions, and only the label follows IsRunning.
            line.Children.Add(new Button { Content = row.IsRunning ? "Stop" : "Start", Command = row.StartOrStopCommand });
            line.Children.Add(new Button { Content = LocalMcpText.EditDetails, Command = row.EditCommand });
            line.Children.Add(new Button { Content = "Remove", Command = row.RemoveCommand });
            servers.Children.Add(line);
        }
    }

    /// <summary>Opens, fills or closes the add-command dialog as the section says.</summary>
    private void ShowDialog()
    {
        var local = ViewModel.Local;
        // When IsAdding turns false the dialog is hidden and forgotten. The Closed handler checks
        // IsAdding, so a close started by the view model does not run CloseCommand back.
        if (!local.IsAdding)
        {
            dialog?.Hide();
            dialog = null;
            return;
        }
        if (dialog is null)
        {
            // A dialog opens only over a page that is in a window.
            if (XamlRoot is null)
                return;
            // Returning without a dialog leaves dialog null, so the next dialog-related change
            // tries again.
            dialog = new ContentDialog { XamlRoot = XamlRoot, CloseButtonText = "Close" };
            // Closing with the Close button clears the field and, if the view model still thinks
            // it is adding, runs CloseCommand so both sides leave adding mode together.
            dialog.Closed += (_, _) =>
            {
                dialog = null;
                if (local.IsAdding)
                    local.CloseCommand.Execute(null);
            };
            dialog.Content = DialogContent(local);
            // ShowAsync is not awaited. How the dialog ends is handled only through the Closed
            // event above.
            _ = dialog.ShowAsync();
            return;
        }
        // When a dialog is already open, only its content is swapped and the dialog stays up.
        dialog.Content = DialogContent(local);
    }

    private static UIElement DialogContent(LocalMcpViewModel local)
    {
        var panel = new StackPanel { Spacing = 8, MinWidth = 400 };
        // The checks run in order: the URL entry form, then the consent step for both URLs and
        // commands, then the preset list while nothing is chosen, then the chosen preset's form.
        // For example, IsAddingUrl and IsConsenting both true lands in the consent branch.
        if (local.IsAddingUrl && !local.IsConsenting)
        {
            var url = new TextBox { Text = local.Url, Header = LocalMcpText.UrlHint };
            // Each keystroke sets local.Url. Url is not one of the names OnLocalChanged follows,
            // so the box is not replaced while typing.
            url.TextChanged += (_, _) => local.Url = url.Text;
            panel.Children.Add(url);
            panel.Children.Add(new Button { Content = "Continue", Command = local.ReviewCommand });
            return panel;
        }
        if (local.IsConsenting)
        {
            panel.Children.Add(new TextBlock { Text = LocalMcpText.ConsentTitle, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
            panel.Children.Add(new TextBlock { Text = LocalMcpText.ConsentHint, TextWrapping = TextWrapping.Wrap });
            if (local.ConsentChanged is { } changed)
                panel.Children.Add(new TextBlock { Text = changed, TextWrapping = TextWrapping.Wrap });
            // The consent line can be selected so its text can be copied.
            panel.Children.Add(new TextBlock { Text = local.ConsentLine, TextWrapping = TextWrapping.Wrap, IsTextSelectionEnabled = true });
            // The sandboxed or full-access line appears only for command servers, never on the URL
            // path.
            if (!local.IsAddingUrl)
                panel.Children.Add(new TextBlock { Text = local.FullAccess ? LocalMcpText.FullAccessBadge : LocalMcpText.Sandboxed });
            if (local.Problem is { } problem)
                panel.Children.Add(new TextBlock { Text = problem, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new Button { Content = LocalMcpText.Allow, Command = local.AllowCommand });
            return panel;
        }
        // With no preset chosen, the dialog lists every preset as a full-width, left-aligned
        // button whose ChooseCommand picks it. A change to Chosen then refills the dialog with
        // that preset's form.
        if (local.Chosen is not { } preset)
        {
            panel.Children.Add(new TextBlock { Text = local.PresetsTitle, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
            foreach (var row in local.Presets)
            {
                var lines = new StackPanel();
                lines.Children.Add(new TextBlock { Text = row.Preset.Name, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
                lines.Children.Add(new TextBlock { Text = row.Preset.Detail, TextWrapping = TextWrapping.Wrap });
                if (row.Preset.Needs is { } needs)
                    lines.Children.Add(new TextBlock { Text = needs });
                panel.Children.Add(new Button
                {
                    Content = lines,
                    Command = row.ChooseCommand,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                });
            }
            return panel;
        }
        panel.Children.Add(new TextBlock { Text = preset.Name, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
        if (preset.Needs is { } need)
            panel.Children.Add(new TextBlock { Text = LocalMcpText.PresetNeeds + ": " + need });
        // Each field is seeded from the view model and writes back on every change.
        var command = new TextBox { Text = local.Command, Header = "Program" };
        command.TextChanged += (_, _) => local.Command = command.Text;
        panel.Children.Add(command);
        var arguments = new TextBox { Text = local.Arguments, Header = LocalMcpText.ArgumentsHint, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap };
        arguments.TextChanged += (_, _) => local.Arguments = arguments.Text;
        panel.Children.Add(arguments);
        var folders = new TextBox { Text = local.Folders, Header = LocalMcpText.FoldersHint, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap };
        folders.TextChanged += (_, _) => local.Folders = folders.Text;
        panel.Children.Add(folders);
        var fullAccess = new CheckBox { Content = LocalMcpText.FullAccess, IsChecked = local.FullAccess };
        // Click rather than Checked is used, so only the person's clicks write FullAccess. An
        // indeterminate IsChecked counts as false.
        fullAccess.Click += (_, _) => local.FullAccess = fullAccess.IsChecked == true;
        panel.Children.Add(fullAccess);
        panel.Children.Add(new TextBlock { Text = LocalMcpText.FullAccessWarning, TextWrapping = TextWrapping.Wrap });
        // Both the URL form and this form continue through ReviewCommand.
        panel.Children.Add(new Button { Content = "Continue", Command = local.ReviewCommand });
        return panel;
    }
}

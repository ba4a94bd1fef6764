/*
 * Lays out the Recent page once in code and keeps it in step with a RecentViewModel. Three
 * ListViews follow the InProgress, Unread and History collections directly. Everything else,
 * including texts, visibilities, the spinner, the city form and the approval cards, is rewritten
 * by Reflect on each view model property change, queued onto the UI thread when needed. The search
 * and city boxes write back on every change, and Reflect writes them only when they differ, so the
 * two-way link does not loop. Loading the page subscribes and then starts a Refresh.
 */
using System.ComponentModel;
using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Recent;

/// <summary>
/// The Recent page: the approvals waiting on the person, what is in progress, what is unread and the history, with
/// the search over them, the load error and its retry, and the page's toast.
/// </summary>
public sealed class RecentView : UserControl
{
    private readonly TextBox search = new() { PlaceholderText = "Search recent", MinWidth = 240 };
    private readonly Button markAllRead = new() { Content = "Mark all read" };
    private readonly TextBlock status = new() { TextWrapping = TextWrapping.Wrap };
    private readonly Button retry = new() { Content = "Retry" };
    private readonly Button loadMore = new() { Content = "Load more" };
    private readonly TextBlock toast = new() { TextWrapping = TextWrapping.Wrap };
    private readonly Button getLocalNews = new();
    private readonly TextBox city = new() { Header = RecentText.CityTitle, PlaceholderText = RecentText.CityPlaceholder, MinWidth = 240 };
    private readonly StackPanel cityForm = new() { Spacing = 8 };
    private readonly ProgressRing spinner = new() { IsActive = true, Width = 20, Height = 20 };
    private readonly StackPanel approvals = new() { Spacing = 12 };
    /// <summary>
    /// The approval cards last drawn. Reflect compares this list with vm.Approvals to decide
    /// whether the cards must be rebuilt.
    /// </summary>
    private IReadOnlyList<ApprovalCardViewModel> shownApprovals = [];
    private readonly TextBlock inProgressTitle = Heading("In progress");
    private readonly TextBlock unreadTitle = Heading("Unread");
    private readonly TextBlock historyTitle = Heading("History");
    private readonly ListView inProgress;
    private readonly ListView unread;
    private readonly ListView history;

    public RecentView(RecentViewModel viewModel)
    {
        ViewModel = viewModel;
        inProgress = Rows(viewModel.InProgress);
        unread = Rows(viewModel.Unread);
        history = Rows(viewModel.History);
        search.Text = viewModel.SearchText;
        // Every keystroke writes SearchText. Reflect's equality check keeps the value the view
        // model sends back from resetting the box.
        search.TextChanged += (_, _) => ViewModel.SearchText = search.Text;
        markAllRead.Command = viewModel.MarkAllReadCommand;
        retry.Command = viewModel.RetryCommand;
        loadMore.Command = viewModel.LoadMoreCommand;
        // The empty page's one action: the local news briefing, asking for the city inline.
        getLocalNews.Command = viewModel.GetLocalNewsCommand;
        city.Text = viewModel.CityText;
        city.TextChanged += (_, _) => ViewModel.CityText = city.Text;
        var cityAnswers = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        cityAnswers.Children.Add(new Button { Content = RecentText.CityConfirm, Command = viewModel.ConfirmCityCommand });
        cityAnswers.Children.Add(new Button { Content = RecentText.Cancel, Command = viewModel.CancelCityCommand });
        cityForm.Children.Add(city);
        cityForm.Children.Add(new TextBlock { Text = RecentText.CityMessage, Opacity = 0.7 });
        cityForm.Children.Add(cityAnswers);

        var top = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        top.Children.Add(new TextBlock { Text = viewModel.Title, FontSize = 28, VerticalAlignment = VerticalAlignment.Center });
        top.Children.Add(search);
        top.Children.Add(new Button { Content = "Refresh", Command = viewModel.RefreshCommand });
        top.Children.Add(markAllRead);
        top.Children.Add(spinner);

        var body = new StackPanel { Spacing = 8, Padding = new Thickness(24) };
        body.Children.Add(top);
        body.Children.Add(toast);
        body.Children.Add(status);
        body.Children.Add(retry);
        body.Children.Add(getLocalNews);
        body.Children.Add(cityForm);
        body.Children.Add(approvals);
        body.Children.Add(inProgressTitle);
        body.Children.Add(inProgress);
        body.Children.Add(unreadTitle);
        body.Children.Add(unread);
        body.Children.Add(historyTitle);
        body.Children.Add(history);
        body.Children.Add(loadMore);
        Content = new ScrollViewer { Content = body };

        Loaded += (_, _) =>
        {
            ViewModel.PropertyChanged -= OnChanged;
            ViewModel.PropertyChanged += OnChanged;
            Reflect();
            // Refresh runs on every load, after subscribing, so the changes it raises reach
            // Reflect.
            ViewModel.Refresh();
        };
        Unloaded += (_, _) =>
        {
            if (!IsLoaded)
            {
                ViewModel.PropertyChanged -= OnChanged;
            }
        };
        Reflect();
    }

    public RecentViewModel ViewModel { get; }

    private static TextBlock Heading(string text) => new() { Text = text, FontSize = 18, Margin = new Thickness(0, 12, 0, 0) };

    private ListView Rows(IEnumerable<RecentRow> rows)
    {
        // The list uses the given collection as its ItemsSource and shows each row's Title. Item
        // clicks are on and selection is off, so a click opens the row instead of selecting it.
        var list = new ListView
        {
            ItemsSource = rows,
            DisplayMemberPath = nameof(RecentRow.Title),
            IsItemClickEnabled = true,
            SelectionMode = ListViewSelectionMode.None,
        };
        list.ItemClick += (_, e) =>
        {
            // Clicks on anything that is not a RecentRow, or that OpenCommand refuses, do nothing.
            if (e.ClickedItem is RecentRow row && ViewModel.OpenCommand.CanExecute(row))
            {
                ViewModel.OpenCommand.Execute(row);
            }
        };
        return list;
    }

    /// <summary>An approval's card: what it is for, and its Confirm and Reject while it can still be answered.</summary>
    private UIElement Card(ApprovalCardViewModel card)
    {
        var confirm = new Button { Command = card.ConfirmCommand };
        var error = new TextBlock { TextWrapping = TextWrapping.Wrap };
        // Whether Confirm and Reject show is decided once, from IsExpired when the card is built.
        var answers = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Visibility = Visible(!card.IsExpired) };
        answers.Children.Add(confirm);
        answers.Children.Add(new Button { Content = card.RejectLabel, Command = card.RejectCommand });
        var body = new StackPanel { Spacing = 4 };
        body.Children.Add(new TextBlock { Text = card.Heading, Opacity = 0.7 });
        body.Children.Add(new TextBlock { Text = card.Title, FontSize = 16, TextWrapping = TextWrapping.Wrap });
        body.Children.Add(new TextBlock { Text = card.Detail ?? "", TextWrapping = TextWrapping.Wrap, Visibility = Show.IfText(card.Detail) });
        body.Children.Add(error);
        body.Children.Add(answers);
        // The answer's progress and failure show as the card reports them.
        void Answer()
        {
            confirm.Content = card.ConfirmLabel;
            error.Text = card.Error ?? "";
            error.Visibility = Show.IfText(card.Error);
        }
        // Each change on the card queues Answer onto the UI thread, which refreshes the confirm
        // label and the error line.
        card.PropertyChanged += (_, _) => DispatcherQueue.TryEnqueue(Answer);
        Answer();
        return body;
    }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (!DispatcherQueue.HasThreadAccess)
        {
            DispatcherQueue.TryEnqueue(Reflect);
            return;
        }
        Reflect();
    }

    private void Reflect()
    {
        var vm = ViewModel;
        // Setting search.Text raises TextChanged, which writes SearchText back. Comparing first
        // avoids that echo and leaves the box alone while it already matches.
        if (search.Text != vm.SearchText)
        {
            search.Text = vm.SearchText;
        }
        markAllRead.Visibility = Visible(vm.ShowsMarkAllRead);
        // The single spinner covers the refresh, the first load, searching and loading more.
        spinner.Visibility = Visible(vm.IsRefreshing || vm.IsFirstLoad || vm.ShowsSearchSpinner || vm.IsLoadingMore);
        // The status line takes the first that holds: the load error, then no matches, then the
        // empty title, otherwise "". For example, a page that has a load error and is also empty
        // shows the error.
        status.Text = vm.HasLoadError ? vm.LoadError ?? ""
            : vm.ShowsNoMatches ? vm.NoMatchesTitle
            : vm.IsEmpty ? RecentText.EmptyTitle
            : "";
        status.Visibility = Show.IfText(status.Text);
        retry.Visibility = Visible(vm.HasLoadError);
        if (city.Text != vm.CityText)
        {
            city.Text = vm.CityText;
        }
        // While the briefing is being set up the form gives way to the button, which says so.
        getLocalNews.Content = vm.EmptyPrimaryLabel;
        // While IsEmpty holds, exactly one of the two is shown. With IsAskingCity true and
        // IsSettingUp false, only the form shows. Once IsSettingUp turns true, the button returns
        // carrying EmptyPrimaryLabel.
        getLocalNews.Visibility = Visible(vm.IsEmpty && (!vm.IsAskingCity || vm.IsSettingUp));
        cityForm.Visibility = Visible(vm.IsEmpty && vm.IsAskingCity && !vm.IsSettingUp);
        toast.Text = vm.Toast ?? "";
        toast.Visibility = Visible(vm.HasToast);
        // SequenceEqual compares the card objects in order, so cards are rebuilt only when the set
        // or order of approvals changes. The spread keeps a copy, so later changes to vm.Approvals
        // still show up as a difference.
        if (!shownApprovals.SequenceEqual(vm.Approvals))
        {
            shownApprovals = [.. vm.Approvals];
            approvals.Children.Clear();
            foreach (var card in shownApprovals) approvals.Children.Add(Card(card));
        }
        approvals.Visibility = Visible(vm.HasApprovals);
        // Each heading shares its list's visibility, so an empty section shows neither.
        inProgressTitle.Visibility = inProgress.Visibility = Visible(vm.HasInProgress);
        unreadTitle.Visibility = unread.Visibility = Visible(vm.HasUnread);
        historyTitle.Visibility = history.Visibility = Visible(vm.HasHistory);
        // Load more hides while more history is loading, and the spinner shows in its place.
        loadMore.Visibility = Visible(vm.HasMoreHistory && !vm.IsLoadingMore);
    }

    private static Visibility Visible(bool value) => value ? Visibility.Visible : Visibility.Collapsed;
}

/*
 * Connects the home page's sections to the view model from code. Fixed text, glyphs, item sources
 * and commands are assigned once from constants or the view model's current values. Values that
 * can change while the page is open get one-way bindings that use the view model as their source.
 * Visibility bindings go through a private converter: true becomes Visible, and anything else
 * becomes Collapsed. ApplySectionBindings dereferences ViewModel directly, so ViewModel must be
 * set before it runs.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Cortex.App.Pages.Personalize.Tree;

namespace Cortex.App.Pages.Home;

public sealed partial class HomeView : UserControl
{
    /// <summary>
    /// One shared converter instance serves every visibility binding; it keeps no state, so sharing
    /// it is harmless.
    /// </summary>
    private static readonly IValueConverter VisibleWhenTrue = new BoolToVisibilityConverter();

    // Fixed text and view-model values are set once; values that change while the
    // page is open are bound one-way.
    private void ApplySectionBindings()
    {
        // Notes
        NotesSeeAllButton.Content = HomeText.ViewAll;
        NotesSeeAllButton.Command = ViewModel.Notes.SeeAllCommand;
        BindVisibility(NotesSeeAllButton, "Notes.ShowsSeeAll");

        // Lists
        ListsItems.ItemsSource = ViewModel.Lists.Rows;
        // A null RebrandHeader becomes an empty string, so the heading renders blank.
        ListsHeader.Text = ViewModel.Lists.RebrandHeader ?? string.Empty;
        ListsSeeAllButton.Content = HomeText.ViewAll;
        ListsSeeAllButton.Command = ViewModel.Lists.SeeAllCommand;
        BindVisibility(ListsSeeAllButton, "Lists.ShowsSeeAll");

        // Improve
        ImproveHeader.Text = ViewModel.Improve.RebrandHeader ?? string.Empty;
        ImproveItems.ItemsSource = ViewModel.Improve.Rows;

        // Recent calls
        RecentItems.ItemsSource = ViewModel.Recent.Rows;
        RecentHeader.Text = ViewModel.Recent.RebrandHeader ?? string.Empty;
        RecentSeeAllButton.Content = HomeText.ViewAll;
        RecentSeeAllButton.Command = ViewModel.Recent.SeeAllCommand;
        BindVisibility(RecentSeeAllButton, "Recent.ShowsSeeAll");
        NoCallsYetText.Text = NoCallsYet;

        // Talk
        TalkTitleText.Text = StudioHomeText.TalkTitle;
        EmptyMessageText.Text = HomeText.EmptyMessage;
        StartCallButton.Content = HomeText.StartCall;
        StartCallButton.Command = ViewModel.StartCallCommand;

        // Suggestions
        SuggestionsItems.ItemsSource = ViewModel.Suggestions.Rows;
        SuggestionsHeader.Text = ViewModel.Suggestions.RebrandHeader ?? string.Empty;
        SeeMoreButton.Content = HomeText.SeeMore;
        SeeMoreButton.Command = ViewModel.SeeMoreCommand;

        // Studio sections
        TrySayingTitleText.Text = StudioHomeText.TrySayingTitle;
        // The prompts collection is bound rather than assigned, so replacing
        // StudioSections.Prompts updates the list. Sections whose Rows are assigned once keep the
        // collection they had when this method ran.
        BindOneWay(StudioPromptsItems, ItemsControl.ItemsSourceProperty, "StudioSections.Prompts");
        NeedsYouTitleText.Text = StudioHomeText.NeedsYouTitle;
        NothingNeedsYouText.Text = StudioHomeText.NothingNeedsYou;
        // The "nothing needs you" text follows ShowsReady, while the list below follows
        // HasNeedsYou, so each is hidden by its own flag.
        BindVisibility(NothingNeedsYouText, "StudioSections.ShowsReady");
        BindOneWay(StudioNeedsYouItems, ItemsControl.ItemsSourceProperty, "StudioSections.NeedsYou");
        BindVisibility(StudioNeedsYouItems, "StudioSections.HasNeedsYou");

        // Guest banner
        GuestBannerGlyph.Text = HomeGlyphs.Sparkles;
        GuestBannerCreateText.Text = HomeText.GuestBannerCreate;
        GuestBannerSubtitleText.Text = HomeText.GuestBannerSubtitle;

        // Offline nudge
        OfflineNudgeGlyph.Text = PersonalizeTreeGlyphs.Airplane;
        // Bound rather than assigned, so a new label or command reported by the view model reaches
        // the button without rerunning this method.
        BindOneWay(OfflineNudgeActionButton, ContentControl.ContentProperty, "OfflineNudge.ActionLabel");
        BindOneWay(OfflineNudgeActionButton, ButtonBase.CommandProperty, "OfflineNudge.WorkOfflineCommand");
        BindOneWay(OfflineNudgeDismissButton, ButtonBase.CommandProperty, "OfflineNudge.DismissCommand");
        // The dismiss button gets both a tooltip and an automation name from the same text, so
        // pointer users and screen readers see the same wording.
        ToolTipService.SetToolTip(OfflineNudgeDismissButton, HomeText.Dismiss);
        AutomationProperties.SetName(OfflineNudgeDismissButton, HomeText.Dismiss);

        // Meeting upload prompt
        BindOneWay(MeetingUploadKeepButton, ContentControl.ContentProperty, "MeetingUploadPrompt.KeepLabel");
        BindOneWay(MeetingUploadKeepButton, ButtonBase.CommandProperty, "MeetingUploadPrompt.KeepCommand");
        BindOneWay(MeetingUploadButton, ContentControl.ContentProperty, "MeetingUploadPrompt.UploadLabel");
        BindOneWay(MeetingUploadButton, ButtonBase.CommandProperty, "MeetingUploadPrompt.UploadCommand");

        // Actions
        AutomationProperties.SetName(ActionsRegion, HomeText.ActionsTitle);
        ActionsTitleText.Text = HomeText.ActionsTitle;

        // Today card and connect nudge
        BindVisibility(TodayCard, "ShowsToday");
        BindVisibility(ConnectNudge, "ShowsConnectNudge");
        ConnectNudgeButton.Content = HomeText.ConnectNudgeAction;
        ConnectNudgeButton.Command = ViewModel.ConnectAppsCommand;
        ConnectNudgeNotNowButton.Command = ViewModel.DismissConnectNudgeCommand;
        ToolTipService.SetToolTip(ConnectNudgeNotNowButton, HomeText.ConnectNudgeNotNow);
        AutomationProperties.SetName(ConnectNudgeNotNowButton, HomeText.ConnectNudgeNotNow);
        ConnectNudgeTitleText.Text = HomeText.ConnectNudgeTitle;
        ConnectNudgeBodyText.Text = HomeText.ConnectNudgeBody;

        // Today
        TodayTitleText.Text = ViewModel.Today?.Title ?? string.Empty;
        BindOneWay(TodayDateLineText, TextBlock.TextProperty, "Today.DateLine");
        BindOneWay(TodaySummaryText, TextBlock.TextProperty, "Today.Summary");
        BindVisibility(TodaySummaryText, "Today.ShowsSummary");
        BindVisibility(TodayBriefing, "Today.ShowsBriefing");
        BindVisibility(TodayStatus, "Today.ShowsStatus");
        BindVisibility(TodayDay, "Today.HasDay");

        // Today: needs you
        TodayNeedsYouHeading.Text = ViewModel.Today?.NeedsYou?.Heading ?? string.Empty;
        // When Today or NeedsYou is null, ItemsSource is null and the list shows no items. Its
        // visibility is still driven separately by HasRows.
        TodayNeedsYouItems.ItemsSource = ViewModel.Today?.NeedsYou?.Rows;
        BindVisibility(TodayNeedsYouItems, "Today.NeedsYou.HasRows");
        BindVisibility(TodayNeedsYouLine, "Today.NeedsYou.ShowsLine");

        // Today: next
        TodayNextHeading.Text = ViewModel.Today?.Next?.Heading ?? string.Empty;
        TodayNextItems.ItemsSource = ViewModel.Today?.Next?.Rows;
        BindVisibility(TodayNextItems, "Today.Next.HasRows");
    }

    /// <summary>
    /// Each call builds a new binding whose Source is the ViewModel object at call time, so it
    /// ignores DataContext. If ViewModel is later replaced, the binding keeps pointing at the old
    /// object.
    /// </summary>
    private void BindOneWay(FrameworkElement target, DependencyProperty property, string path)
    {
        target.SetBinding(property, new Binding
        {
            Source = ViewModel,
            Path = new PropertyPath(path),
            Mode = BindingMode.OneWay,
        });
    }

    /// <summary>
    /// Works like BindOneWay but targets Visibility and runs the value through the shared
    /// converter. For example, HasRows false becomes Collapsed.
    /// </summary>
    private void BindVisibility(FrameworkElement target, string path)
    {
        target.SetBinding(UIElement.VisibilityProperty, new Binding
        {
            Source = ViewModel,
            Path = new PropertyPath(path),
            Mode = BindingMode.OneWay,
            Converter = VisibleWhenTrue,
        });
    }

    private sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only a boxed true gives Visible. False, null and non-bool values such as the string
        /// "true" all give Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language) =>
            value is true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Maps Visible back to true and anything else to false. The one-way bindings built here
        /// never write back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            value is Visibility visibility && visibility == Visibility.Visible;
    }
}

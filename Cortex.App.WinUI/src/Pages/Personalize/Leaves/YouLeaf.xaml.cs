/*
 * Shows the "You" leaf of the personalize tree. The page model's Main, Second and Third slots are
 * cast to the about-you, preferences and notifications models, and the constructor puts the
 * about-you view and next-step row into two hosts. While the control is loaded, it refreshes its
 * compiled bindings whenever the tree's Account changes. Its other handlers pass picker choices
 * and button clicks on to the models.
 */
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Leaves;

public sealed partial class YouLeaf : UserControl
{
    public YouLeaf(PersonalizeLeafPageViewModel page)
    {
        Page = page;
        // These casts throw during construction if the page's Second or Third slot holds another
        // type.
        Preferences = (Personalize.Preferences.PreferencesViewModel)page.Second;
        Notifications = (Personalize.Notifications.NotificationsViewModel)page.Third;
        // NextStepHost and PersonalHost only exist once this has run, so the host assignments must
        // come after it.
        InitializeComponent();
        // The pages beside the leaf load and follow their stores while it shows, as the hub's other views do.
        PersonalizeScreens.HoldWhileShown(this, Preferences);
        PersonalizeScreens.HoldWhileShown(this, Notifications);
        NextStepHost.Content = NextStepRow.For(page.Tree, PersonalizeLeaf.You);
        // If Main is not an about-you model, the host is left empty.
        PersonalHost.Content = page.Main is AboutYou.AboutYouViewModel about
            ? new AboutYou.AboutYouView(about, true) : null;
        // The account card follows the tree's account, which the profile sets once it has loaded.
        Loaded += (_, _) =>
        {
            // Removing the handler before adding it keeps a single subscription when Loaded fires
            // more than once.
            page.Tree.PropertyChanged -= OnTreeChanged;
            page.Tree.PropertyChanged += OnTreeChanged;
        };
        Unloaded += (_, _) => page.Tree.PropertyChanged -= OnTreeChanged;
    }

    private void OnTreeChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Account is only read through the tree, so re-running the x:Bind bindings is what makes
        // the card pick up the new row.
        if (e.PropertyName == nameof(PersonalizeTreeViewModel.Account)) Bindings.Update();
    }

    public PersonalizeLeafPageViewModel Page { get; }
    public PersonalizeTreeAccountRow? Account => Page.Tree.Account;
    public Personalize.Preferences.PreferencesViewModel Preferences { get; }
    public Personalize.Notifications.NotificationsViewModel Notifications { get; }

    /// <summary>
    /// The clip is rebuilt on every resize, so the card's rounded corners of radius 24 follow its
    /// current size.
    /// </summary>
    private void OnProfileSized(object sender, SizeChangedEventArgs e) =>
        RoundedClip.Set(ProfileCard, 0, 0, e.NewSize.Width, e.NewSize.Height, 24);

    private void PickReach(object sender, object value)
    {
        // Picked values of any other type are ignored.
        if (value is Preferences.ReachOption option)
        {
            Preferences.SelectedReach = option;
        }
    }

    private void PickRideApp(object sender, object value)
    {
        if (value is Preferences.RideAppOption option)
        {
            Preferences.SelectedRideApp = option;
        }
    }

    private void OnOpenPlaces(object sender, RoutedEventArgs e) =>
        Page.Tree.OpenScreenCommand.Execute("places");

    private void OnVerifyFromReach(object sender, RoutedEventArgs e) =>
        Preferences.VerifyPhoneCommand.Execute(null);

    private void OnOpenWindowsSettings(object sender, RoutedEventArgs e) =>
        Notifications.OpenWindowsSettingsCommand.Execute(null);

    private void OnRetryNotifications(object sender, RoutedEventArgs e) =>
        Notifications.RetryCommand.Execute(null);

    private void OnRetryPreferences(object sender, RoutedEventArgs e) =>
        Preferences.RetryCommand.Execute(null);
}

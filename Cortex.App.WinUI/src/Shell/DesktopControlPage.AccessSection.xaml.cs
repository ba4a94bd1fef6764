/*
 * Builds the desktop access section of the page in code and connects its controls to properties on
 * the page's ViewModel through two-way bindings. CreateDesktopControlSection creates the panels
 * and fills them with text, buttons, a dropdown, radio buttons and a checkbox, and every binding
 * passes through Bind. BindVisibility adds a shared bool-to-visibility converter, so whole panels
 * collapse when their flag is false or cannot be resolved. Fixed labels come from
 * DesktopControlText and are set once rather than bound.
 */
using System; using System.Collections.Generic; using System.Linq;
using Microsoft.UI; using Microsoft.UI.Windowing; using Microsoft.UI.Xaml; using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Cortex.App.Settings;
using Cortex.App.Theme;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
namespace Cortex.App.Shell;
public sealed partial class DesktopControlPage : UserControl
{
    /// <summary>
    /// A single converter instance is shared by every visibility binding on every page, which works
    /// because it holds no state.
    /// </summary>
    private static readonly IValueConverter VisibleWhenTrue = new BoolToVisibilityConverter();

    /// <summary>
    /// Bindings.Update runs once after InitializeComponent and again after Initialisation, so
    /// compiled bindings are evaluated first and then refreshed with any state Initialisation set.
    /// </summary>
    public DesktopControlPage() { InitializeComponent(); Bindings.Update(); Initialisation(); Bindings.Update(); }

    private StackPanel CreateDesktopControlSection()
    {
        var section = new StackPanel();

        section.Children.Add(new TextBlock { Text = DesktopControlText.DesktopAccessLabel });

        var accessStatus = new TextBlock();
        Bind(accessStatus, TextBlock.TextProperty, "DesktopAccessStatus");
        BindVisibility(accessStatus, "HasDesktopAccessStatus");
        section.Children.Add(accessStatus);

        // Each sub-panel is attached to the section here and filled further down. The order of
        // these Children.Add calls gives the on-screen order: label, status, hands, method,
        // consent, then the control toggle block.
        var handsPanel = new StackPanel();
        BindVisibility(handsPanel, "ChoosesHandsVisibility");
        section.Children.Add(handsPanel);

        var methodPanel = new StackPanel();
        BindVisibility(methodPanel, "ShowsMethod");
        section.Children.Add(methodPanel);

        var consentPanel = new StackPanel();
        BindVisibility(consentPanel, "HasPendingConsent");
        section.Children.Add(consentPanel);

        var consentTitle = new TextBlock();
        Bind(consentTitle, TextBlock.TextProperty, "ConsentTitle");
        consentPanel.Children.Add(consentTitle);

        var consentMessage = new TextBlock();
        Bind(consentMessage, TextBlock.TextProperty, "ConsentMessage");
        consentPanel.Children.Add(consentMessage);

        var cancelConsent = new Button();
        Bind(cancelConsent, ButtonBase.CommandProperty, "CancelConsentCommand");
        consentPanel.Children.Add(cancelConsent);

        var confirmConsent = new Button();
        Bind(confirmConsent, ContentControl.ContentProperty, "ConsentConfirm");
        Bind(confirmConsent, ButtonBase.CommandProperty, "ConfirmConsentCommand");
        consentPanel.Children.Add(confirmConsent);

        // SelectedItem binds two-way to MethodChoice, so picking an entry writes back to the view
        // model. The automation name supplies the label that is otherwise only shown as a separate
        // TextBlock below.
        var methodDropdown = new SettingsDropdown();
        AutomationProperties.SetName(methodDropdown, DesktopControlText.MethodLabel);
        Bind(methodDropdown, SettingsDropdown.ItemsSourceProperty, "MethodChoices");
        Bind(methodDropdown, SettingsDropdown.SelectedItemProperty, "MethodChoice");
        methodPanel.Children.Add(methodDropdown);

        var methodDetail = new TextBlock();
        Bind(methodDetail, TextBlock.TextProperty, "MethodDetail");
        methodPanel.Children.Add(methodDetail);

        var methodForced = new TextBlock();
        Bind(methodForced, TextBlock.TextProperty, "MethodForced");
        BindVisibility(methodForced, "HasMethodForced");
        methodPanel.Children.Add(methodForced);

        var visionLine = new TextBlock();
        Bind(visionLine, TextBlock.TextProperty, "VisionLine");
        BindVisibility(visionLine, "HasVisionLine");
        methodPanel.Children.Add(visionLine);

        var visionAction = new Button();
        Bind(visionAction, ContentControl.ContentProperty, "VisionAction");
        Bind(visionAction, ButtonBase.CommandProperty, "VisionActionCommand");
        BindVisibility(visionAction, "HasVisionAction");
        methodPanel.Children.Add(visionAction);

        methodPanel.Children.Add(new TextBlock { Text = DesktopControlText.MethodLabel });
        methodPanel.Children.Add(new InfoButton { Text = DesktopControlText.MethodInfo });

        var handsChoices = new StackPanel();
        AutomationProperties.SetName(handsChoices, DesktopControlText.HandsLabel);
        handsPanel.Children.Add(handsChoices);

        // The three radio buttons share the handsChoices parent and set no GroupName, so WinUI
        // treats them as one group. Each IsChecked binds two-way to its own flag, and the false
        // fallback leaves all of them unchecked while ViewModel is null.
        var handsShowMe = new RadioButton { Content = DesktopControlText.HandsShowMe };
        Bind(handsShowMe, ToggleButton.IsCheckedProperty, "IsHandsShowMe", false);
        handsChoices.Children.Add(handsShowMe);

        var handsGhost = new RadioButton { Content = DesktopControlText.HandsGhost };
        Bind(handsGhost, ToggleButton.IsCheckedProperty, "IsHandsGhost", false);
        handsChoices.Children.Add(handsGhost);

        var handsOff = new RadioButton { Content = DesktopControlText.HandsOff };
        Bind(handsOff, ToggleButton.IsCheckedProperty, "IsHandsOff", false);
        handsChoices.Children.Add(handsOff);

        handsPanel.Children.Add(new TextBlock { Text = DesktopControlText.HandsHint });
        handsPanel.Children.Add(new TextBlock { Text = DesktopControlText.HandsLabel });
        handsPanel.Children.Add(new InfoButton { Text = DesktopControlText.HandsInfo });

        // The checkbox has no Content of its own, so its accessible name is set from ControlLabel
        // and the visible label is added below as a separate TextBlock.
        var controlToggle = new CheckBox();
        AutomationProperties.SetName(controlToggle, DesktopControlText.ControlLabel);
        Bind(controlToggle, ToggleButton.IsCheckedProperty, "DesktopControlEnabled", false);
        section.Children.Add(controlToggle);

        section.Children.Add(new TextBlock { Text = DesktopControlText.ControlHint });
        section.Children.Add(new TextBlock { Text = DesktopControlText.ControlLabel });
        section.Children.Add(new InfoButton { Text = DesktopControlText.ControlInfo });

        return section;
    }

    /// <summary>
    /// Every binding reads "ViewModel.&lt;path&gt;" on this page and is two-way, so changes the
    /// user makes in a control are written back through the binding. The fallback applies when
    /// the path cannot be resolved, for example while ViewModel is null.
    /// </summary>
    private void Bind(FrameworkElement target, DependencyProperty property, string path, object fallback = null, IValueConverter converter = null)
    {
        // Source is the page itself rather than its DataContext, so bindings follow the page's
        // ViewModel property. The path is built by prefixing, so "MethodChoice" becomes
        // "ViewModel.MethodChoice".
        target.SetBinding(property, new Binding
        {
            Source = this,
            Path = new PropertyPath("ViewModel." + path),
            Mode = BindingMode.TwoWay,
            FallbackValue = fallback,
            Converter = converter,
        });
    }

    private void BindVisibility(FrameworkElement target, string path)
    {
        // The Collapsed fallback hides the element while its path cannot be resolved. Once it
        // resolves, the converter maps the bool flag to a visibility.
        Bind(target, UIElement.VisibilityProperty, path, Visibility.Collapsed, VisibleWhenTrue);
    }

    /// <summary>
    /// Convert returns Visible only for a boxed true; false, null or any non-bool value gives
    /// Collapsed. ConvertBack returns true only for Visible. Because every visibility binding is
    /// two-way, a change to an element's visibility is written back to its flag as a bool.
    /// </summary>
    private sealed class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
            => value is true ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, string language)
            => value is Visibility visibility && visibility == Visibility.Visible;
    }
}

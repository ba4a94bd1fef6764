/*
 * Builds the desktop-controls settings tab's elements in code and binds them to properties of
 * ViewModel. The constructor loads the XAML part first and then wires the field-created elements
 * through the Bind helper, which makes one-way bindings by default. Visibility follows boolean
 * flags through the VisibleWhenTrue converter, and the wake word status colour follows a Tone
 * through ToneToBrush. Fixed captions and automation names come from DesktopControlText and are
 * set once rather than bound.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Cortex.App.Controls;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.App.Theme;

namespace Cortex.App.Shell;

/// The desktop-controls settings tab: desktop control access and setup, the call key with
/// the desktop mode key beside it, the hotkey, the wake word, and the Orb pin.
public sealed partial class DesktopControlPage : UserControl
{
   /// <summary>
   /// Runs the generated InitializeComponent before binding. The element fields already exist here
   /// because field initializers run ahead of the constructor body, so BindDesktopControls can set
   /// properties on them directly.
   /// </summary>
   public DesktopControlPage()
   {
      InitializeComponent();
      BindDesktopControls();
   }

   /// <summary>
   /// Shortcut to the tap key recorder held on App.Model. The bindings below resolve their Keys
   /// paths against ViewModel, not against this property.
   /// </summary>
   private TapKeyRecorder Keys => App.Model.TapKeys;

   /// <summary>
   /// Each element is created here and gets its bindings or fixed text in BindDesktopControls.
   /// Readonly keeps the instance that received the binding from being replaced.
   /// </summary>
   private readonly StackPanel _recordingPanel = new();
   private readonly Button _resetKeyButton = new();
   private readonly TextBlock _callKeyNote = new();
   private readonly TextBlock _keyPrompt = new();
   private readonly TextBlock _keyWarnings = new();
   private readonly Button _useAnywayButton = new();
   private readonly Button _cancelKeyButton = new();
   private readonly CheckBox _desktopModeKeyToggle = new();
   private readonly TextBlock _desktopModeKeyLabel = new();
   private readonly Button _changeDesktopModeKeyButton = new();
   private readonly InfoButton _desktopModeKeyInfo = new();
   private readonly TextBlock _dictationKeyToken = new();
   private readonly CheckBox _callKeyToggle = new();
   private readonly TextBlock _callKeyLabel = new();
   private readonly Button _changeCallKeyButton = new();
   private readonly InfoButton _callKeyInfo = new();
   private readonly Button _changeHotkeyButton = new();
   private readonly TextBlock _hotkeyDisplay = new();
   private readonly TextBlock _hotkeyMessage = new();
   private readonly TextBlock _hotkeyLabel = new();
   private readonly InfoButton _hotkeyInfo = new();
   private readonly CheckBox _wakeWordToggle = new();
   private readonly TextBlock _wakeWordHint = new();
   private readonly TextBlock _wakeWordStatus = new();
   private readonly HyperlinkButton _wakeWordSettingsLink = new();
   private readonly TextBlock _wakeWordModelStatus = new();
   private readonly TextBlock _wakeWordLabel = new();
   private readonly InfoButton _wakeWordInfo = new();
   private readonly SettingsDropdown _orbPinDropdown = new();
   private readonly TextBlock _orbPinLabel = new();
   private readonly InfoButton _orbPinInfo = new();
   private readonly StackPanel _handsPanel = new();
   private readonly StackPanel _methodPanel = new();
   private readonly StackPanel _consentPanel = new();
   private readonly StackPanel _desktopSetupPanel = new();
   private readonly Button _pastRunsButton = new();
   private readonly TextBlock _pastRunsLabel = new();
   private readonly TextBlock _pastRunCount = new();
   private readonly StackPanel _setupTaskPanel = new();
   private readonly TextBlock _setupTaskGoal = new();
   private readonly Button _continueSetupTaskButton = new();
   private readonly Button _discardSetupTaskButton = new();
   private readonly Button _checkDesktopAccessButton = new();
   private readonly TextBlock _desktopAccessDetail = new();

   /// Rebuilds the orb pin dropdown when the page opens.
   private void OnLoaded(object sender, RoutedEventArgs e) => OrbDisplayPicker.Refresh();

   private void BindDesktopControls()
   {
      // One converter instance serves all the visibility bindings below. It holds no state, so
      // sharing it gives each binding the same result it would get from its own copy.
      var visible = new VisibleWhenTrue();

      // Key recorder
      Bind(_recordingPanel, UIElement.VisibilityProperty, "Keys.IsRecording", converter: visible, fallback: Visibility.Collapsed);
      _resetKeyButton.Content = DesktopControlText.KeyReset;
      // Commands are bound OneTime, so the command object is read once at bind time and a later
      // replacement would not reach the button.
      Bind(_resetKeyButton, ButtonBase.CommandProperty, "Keys.ResetCommand", BindingMode.OneTime);
      Bind(_resetKeyButton, UIElement.VisibilityProperty, "Keys.CanReset", converter: visible);
      // The note's text and its visibility are bound separately, and the note shows only while
      // HasCallKeyNote is true.
      Bind(_callKeyNote, TextBlock.TextProperty, "CallKeyNote");
      Bind(_callKeyNote, UIElement.VisibilityProperty, "HasCallKeyNote", converter: visible);
      Bind(_keyPrompt, TextBlock.TextProperty, "Keys.Prompt");
      Bind(_keyWarnings, TextBlock.TextProperty, "Keys.Warnings");
      // The Collapsed fallback keeps the warnings, and on a following line the Use anyway button,
      // hidden whenever the binding cannot get a value, instead of leaving them at the default
      // Visible.
      Bind(_keyWarnings, UIElement.VisibilityProperty, "Keys.HasWarnings", converter: visible, fallback: Visibility.Collapsed);
      _useAnywayButton.Content = DesktopControlText.KeyUseAnyway;
      Bind(_useAnywayButton, ButtonBase.CommandProperty, "Keys.UseAnywayCommand", BindingMode.OneTime);
      Bind(_useAnywayButton, UIElement.VisibilityProperty, "Keys.HasWarnings", converter: visible, fallback: Visibility.Collapsed);
      _cancelKeyButton.Content = DesktopControlText.KeyCancel;
      Bind(_cancelKeyButton, ButtonBase.CommandProperty, "Keys.CancelCommand", BindingMode.OneTime);

      // Desktop mode key
      Bind(_desktopModeKeyToggle, ToggleButton.IsCheckedProperty, "DesktopModeKeyEnabled");
      // The automation name reuses the visible label's caption, so screen readers announce the
      // toggle by the same words as the label beside it.
      AutomationProperties.SetName(_desktopModeKeyToggle, DesktopControlText.DesktopModeKeyLabel);
      _desktopModeKeyLabel.Text = DesktopControlText.DesktopModeKeyLabel;
      Bind(_changeDesktopModeKeyButton, ContentControl.ContentProperty, "Keys.DesktopModeKeyText");
      // HelpText mirrors the button content, so assistive tools report the key currently assigned.
      // The fixed name set further down says what the button does.
      Bind(_changeDesktopModeKeyButton, AutomationProperties.HelpTextProperty, "Keys.DesktopModeKeyText");
      Bind(_changeDesktopModeKeyButton, ButtonBase.CommandProperty, "Keys.ChangeDesktopModeKeyCommand", BindingMode.OneTime);
      // IsAvailable is read only once, so the change button keeps the visibility it had at bind
      // time. Any value other than true hides it.
      Bind(_changeDesktopModeKeyButton, UIElement.VisibilityProperty, "Keys.IsAvailable", BindingMode.OneTime, visible);
      AutomationProperties.SetName(_changeDesktopModeKeyButton, DesktopControlText.KeyChangeDesktopModeName);
      Bind(_desktopModeKeyInfo, InfoButton.TextProperty, "DesktopModeKeyInfo");
      Bind(_dictationKeyToken, TextBlock.TextProperty, "DictationKeyToken");

      // Call key
      Bind(_callKeyToggle, ToggleButton.IsCheckedProperty, "CallKeyEnabled");
      AutomationProperties.SetName(_callKeyToggle, DesktopControlText.CallKeyLabel);
      _callKeyLabel.Text = DesktopControlText.CallKeyLabel;
      Bind(_changeCallKeyButton, ContentControl.ContentProperty, "Keys.CallKeyText");
      Bind(_changeCallKeyButton, AutomationProperties.HelpTextProperty, "Keys.CallKeyText");
      Bind(_changeCallKeyButton, ButtonBase.CommandProperty, "Keys.ChangeCallKeyCommand", BindingMode.OneTime);
      Bind(_changeCallKeyButton, UIElement.VisibilityProperty, "Keys.IsAvailable", BindingMode.OneTime, visible);
      AutomationProperties.SetName(_changeCallKeyButton, DesktopControlText.KeyChangeCallName);
      Bind(_callKeyInfo, InfoButton.TextProperty, "CallKeyInfo");

      // Hotkey
      _changeHotkeyButton.Content = DesktopControlText.HotkeyChange;
      Bind(_hotkeyDisplay, TextBlock.TextProperty, "HotkeyDisplay");
      Bind(_hotkeyMessage, TextBlock.TextProperty, "HotkeyMessage");
      Bind(_hotkeyMessage, UIElement.VisibilityProperty, "HasHotkeyMessage", converter: visible);
      // The hotkey caption and info text are fixed strings set once, unlike the bound display and
      // message above.
      _hotkeyLabel.Text = DesktopControlText.HotkeyLabel;
      _hotkeyInfo.Text = DesktopControlText.HotkeyInfo;

      // Wake word
      Bind(_wakeWordToggle, ToggleButton.IsCheckedProperty, "WakeWordEnabled");
      // The toggle is disabled while WakeWordAvailable is false. Its automation name is bound to
      // the same WakeWordLabel as the visible label, so both change together.
      Bind(_wakeWordToggle, Control.IsEnabledProperty, "WakeWordAvailable");
      Bind(_wakeWordToggle, AutomationProperties.NameProperty, "WakeWordLabel");
      Bind(_wakeWordHint, TextBlock.TextProperty, "WakeWordHint");
      // ToneToBrush turns the status tone into a foreground brush. A value that is not a Tone
      // yields null.
      Bind(_wakeWordStatus, TextBlock.ForegroundProperty, "WakeWordStatusTone", converter: new ToneToBrush());
      Bind(_wakeWordStatus, TextBlock.TextProperty, "WakeWordStatus");
      Bind(_wakeWordStatus, UIElement.VisibilityProperty, "HasWakeWordStatus", converter: visible);
      Bind(_wakeWordSettingsLink, ContentControl.ContentProperty, "WakeWordSettingsLinkTitle");
      Bind(_wakeWordSettingsLink, ButtonBase.CommandProperty, "OpenWakeWordSettingsCommand");
      Bind(_wakeWordSettingsLink, UIElement.VisibilityProperty, "HasWakeWordSettingsLink", converter: visible);
      Bind(_wakeWordModelStatus, TextBlock.TextProperty, "WakeWordModelStatus");
      Bind(_wakeWordModelStatus, UIElement.VisibilityProperty, "HasWakeWordModelStatus", converter: visible);
      Bind(_wakeWordLabel, TextBlock.TextProperty, "WakeWordLabel");
      Bind(_wakeWordInfo, InfoButton.TextProperty, "WakeWordInfo");

      // Orb pin
      Bind(_orbPinDropdown, SettingsDropdown.ItemsSourceProperty, "OrbPinChoices");
      Bind(_orbPinDropdown, SettingsDropdown.SelectedItemProperty, "OrbPinChoice");
      // The dropdown gets a fixed automation name equal to its visible label, while its choices
      // and selection stay bound.
      AutomationProperties.SetName(_orbPinDropdown, DesktopControlText.OrbPinLabel);
      _orbPinLabel.Text = DesktopControlText.OrbPinLabel;
      _orbPinInfo.Text = DesktopControlText.OrbPinInfo;

      // Desktop control setup
      Bind(_handsPanel, UIElement.VisibilityProperty, "ChoosesHandsVisibility", converter: visible);
      Bind(_methodPanel, UIElement.VisibilityProperty, "ShowsMethod", converter: visible);
      Bind(_consentPanel, UIElement.VisibilityProperty, "HasPendingConsent", converter: visible);
      Bind(_desktopSetupPanel, UIElement.VisibilityProperty, "HasDesktopSetup", converter: visible);
      Bind(_pastRunsButton, ButtonBase.CommandProperty, "PastRunsCommand");
      _pastRunsLabel.Text = DesktopControlText.PastRunsLabel;
      Bind(_pastRunCount, TextBlock.TextProperty, "PastRunCount");
      Bind(_setupTaskPanel, UIElement.VisibilityProperty, "HasSetupTask", converter: visible);
      Bind(_setupTaskGoal, TextBlock.TextProperty, "SetupTaskGoal");
      Bind(_continueSetupTaskButton, ButtonBase.CommandProperty, "ContinueSetupTaskCommand");
      // Continue is disabled while CanContinueSetupTask is false. Discard has no such flag bound.
      Bind(_continueSetupTaskButton, Control.IsEnabledProperty, "CanContinueSetupTask");
      Bind(_discardSetupTaskButton, ButtonBase.CommandProperty, "DiscardSetupTaskCommand");

      // Desktop access check
      _checkDesktopAccessButton.Content = DesktopControlText.DesktopAccessCheck;
      Bind(_checkDesktopAccessButton, ButtonBase.CommandProperty, "CheckDesktopAccessCommand");
      // The check button is disabled while CanCheckDesktopAccess is false. The detail text below
      // appears only when HasDesktopAccessDetail is true.
      Bind(_checkDesktopAccessButton, Control.IsEnabledProperty, "CanCheckDesktopAccess");
      Bind(_desktopAccessDetail, TextBlock.TextProperty, "DesktopAccessDetail");
      Bind(_desktopAccessDetail, UIElement.VisibilityProperty, "HasDesktopAccessDetail", converter: visible);
   }

   /// <summary>
   /// In the default OneWay mode, the source updates the target and nothing flows back unless a
   /// caller passes another mode.
   /// </summary>
   private void Bind(DependencyObject target, DependencyProperty property, string path,
      BindingMode mode = BindingMode.OneWay, IValueConverter? converter = null, object? fallback = null)
   {
      // Every binding takes ViewModel as its explicit Source, so paths resolve against it rather
      // than the page's DataContext. For example, the recording panel call yields path
      // Keys.IsRecording, mode OneWay, converter VisibleWhenTrue and fallback Collapsed.
      var binding = new Binding
      {
         Source = ViewModel,
         Path = new PropertyPath(path),
         Mode = mode,
         Converter = converter,
      };
      // FallbackValue is assigned only when a fallback is passed, so the other bindings keep the
      // framework default for a value that cannot be obtained.
      if (fallback != null)
         binding.FallbackValue = fallback;
      BindingOperations.SetBinding(target, property, binding);
   }

   /// Shows an element while its bound flag is set.
   private sealed class VisibleWhenTrue : IValueConverter
   {
      /// <summary>
      /// Only a boxed true shows the element. False, null or any non-bool value collapses it.
      /// </summary>
      public object Convert(object value, Type targetType, object parameter, string language)
         => value is true ? Visibility.Visible : Visibility.Collapsed;

      /// <summary>
      /// Maps back to true only for Visible, so Collapsed or a non-Visibility value gives false.
      /// </summary>
      public object ConvertBack(object value, Type targetType, object parameter, string language)
         => value is Visibility visibility && visibility == Visibility.Visible;
   }

   /// Paints the wake word status in the brush of its tone.
   private sealed class ToneToBrush : IValueConverter
   {
      /// <summary>
      /// Ink.ToneBrush chooses the brush for the tone. Anything other than a Tone gives null.
      /// </summary>
      public object? Convert(object value, Type targetType, object parameter, string language)
         => value is Tone tone ? Ink.ToneBrush(tone) : null;

      /// <summary>
      /// Throws if a binding tries to write back, so this converter suits only one-way bindings
      /// such as the status colour.
      /// </summary>
      public object ConvertBack(object value, Type targetType, object parameter, string language)
         => throw new NotSupportedException();
   }
}

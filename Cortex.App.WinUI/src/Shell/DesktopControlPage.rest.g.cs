// The rest of the XAML compiler's .g.cs half for DesktopControlPage.xaml that the committed
// DesktopControlPage.g.cs and DesktopControlPage.AdvancedGroup.g.cs do not hold, written by hand in the generator's form
// (the compiler does not run here): the page's Connect, the bindings' fields, the update methods for the
// remaining paths, fallbacks, two-way write-backs, change tracking and the setters.
#pragma warning disable 1591

namespace Cortex.App.Shell
{
    partial class DesktopControlPage : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// Connect(Int32, Object).
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 2:
                {
                    this.Root = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                }
                break;
            case 19:
                {
                    global::Cortex.App.Theme.SettingsDropdown element19 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    ((global::Cortex.App.Theme.SettingsDropdown)element19).Picked += this.OnMusicPicked;
                }
                break;
            case 39:
                {
                    global::Cortex.App.Theme.SettingsDropdown element39 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    ((global::Cortex.App.Theme.SettingsDropdown)element39).Picked += this.OnModelPlanPicked;
                }
                break;
            case 74:
                {
                    global::Cortex.App.Theme.SettingsDropdown element74 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    ((global::Cortex.App.Theme.SettingsDropdown)element74).Picked += this.OnOrbPinPicked;
                }
                break;
            case 97:
                {
                    global::Cortex.App.Theme.SettingsDropdown element97 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.SettingsDropdown>(target);
                    ((global::Cortex.App.Theme.SettingsDropdown)element97).Picked += this.OnMethodPicked;
                }
                break;
            case 23:
                {
                    this.PrimaryProjectBox = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    (this.PrimaryProjectBox).LostFocus += this.OnPrimaryProjectLostFocus;
                }
                break;
            case 43:
                {
                    global::Microsoft.UI.Xaml.Controls.Button element43 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Button)element43).Click += this.OnDictationClick;
                }
                break;
            case 61:
                {
                    this.ChordCapture = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ContentControl>(target);
                    (this.ChordCapture).KeyDown += this.OnChordKeyDown;
                    (this.ChordCapture).LostFocus += this.OnChordLostFocus;
                }
                break;
            case 62:
                {
                    global::Microsoft.UI.Xaml.Controls.Button element62 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Button)element62).Click += this.OnChangeChordClick;
                }
                break;
            default:
                break;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// GetBindingConnector(Int32, Object).
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
            switch(connectionId)
            {
            case 1: // Shell\DesktopControlPage.xaml line 1
                {
                    global::Microsoft.UI.Xaml.Controls.UserControl element1 = (global::Microsoft.UI.Xaml.Controls.UserControl)target;
                    DesktopControlPage_obj1_Bindings bindings = new DesktopControlPage_obj1_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(this);
                    this.Bindings = bindings;
                    element1.Loading += bindings.Loading;
                }
                break;
            }
            return returnValue;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal static class XamlBindingSetters
        {
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::System.String value, global::System.String targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_Visibility(global::Microsoft.UI.Xaml.UIElement obj, global::Microsoft.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
            public static void Set_Cortex_App_Theme_InfoButton_Text(global::Cortex.App.Theme.InfoButton obj, global::System.String value, global::System.String targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Text = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(global::Microsoft.UI.Xaml.Controls.ContentControl obj, global::System.Object value, global::System.Object targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Content = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase obj, global::System.Windows.Input.ICommand value, global::System.Windows.Input.ICommand targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Command = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.Object value, global::System.Object targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                global::Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(obj, value);
            }
            public static void Set_Cortex_App_Theme_SettingsDropdown_ItemsSource(global::Cortex.App.Theme.SettingsDropdown obj, global::System.Object value, global::System.Object targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.ItemsSource = value;
            }
            public static void Set_Cortex_App_Theme_SettingsDropdown_SelectedItem(global::Cortex.App.Theme.SettingsDropdown obj, global::System.Object value, global::System.Object targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.SelectedItem = value;
            }
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, global::System.String targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, global::System.String targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetHelpText(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(global::Microsoft.UI.Xaml.Shapes.Shape obj, global::Microsoft.UI.Xaml.Media.Brush value, global::Microsoft.UI.Xaml.Media.Brush targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Fill = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::Microsoft.UI.Xaml.Media.Brush value, global::Microsoft.UI.Xaml.Media.Brush targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Foreground = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj, global::System.Boolean? value, global::System.Boolean? targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.IsChecked = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(global::Microsoft.UI.Xaml.Controls.Control obj, global::System.Boolean value)
            {
                obj.IsEnabled = value;
            }
        }

        partial class DesktopControlPage_obj1_Bindings
        {
            private global::Cortex.App.Shell.DesktopControlPage dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private delegate void InvokeFunctionDelegate(int phase);
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            // Fields for each control that has bindings.
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj3;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj4;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj5;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj6;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj7;
            private global::Cortex.App.Theme.InfoButton obj8;
            private global::Microsoft.UI.Xaml.Controls.Border obj9;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj10;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj11;
            private global::Microsoft.UI.Xaml.Controls.Button obj12;
            private global::Microsoft.UI.Xaml.Controls.Button obj13;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj14;
            private global::Microsoft.UI.Xaml.Controls.Button obj15;
            private global::Microsoft.UI.Xaml.Controls.Button obj16;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj17;
            private global::Cortex.App.Theme.InfoButton obj18;
            private global::Cortex.App.Theme.SettingsDropdown obj19;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj20;
            private global::Cortex.App.Theme.InfoButton obj21;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj22;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj23;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj24;
            private global::Cortex.App.Theme.InfoButton obj25;
            private global::Microsoft.UI.Xaml.Shapes.Ellipse obj26;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj27;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj28;
            private global::Cortex.App.Theme.InfoButton obj29;
            private global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj30;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj31;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj32;
            private global::Cortex.App.Theme.InfoButton obj33;
            private global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj34;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj35;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj36;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj37;
            private global::Cortex.App.Theme.InfoButton obj38;
            private global::Cortex.App.Theme.SettingsDropdown obj39;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj40;
            private global::Cortex.App.Theme.InfoButton obj41;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj42;
            private global::Microsoft.UI.Xaml.Controls.Button obj43;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj44;
            private global::Microsoft.UI.Xaml.Controls.Button obj45;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj46;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj47;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj48;
            private global::Microsoft.UI.Xaml.Controls.Button obj49;
            private global::Microsoft.UI.Xaml.Controls.Button obj50;
            private global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj51;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj52;
            private global::Microsoft.UI.Xaml.Controls.Button obj53;
            private global::Cortex.App.Theme.InfoButton obj54;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj55;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj56;
            private global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj57;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj58;
            private global::Microsoft.UI.Xaml.Controls.Button obj59;
            private global::Cortex.App.Theme.InfoButton obj60;
            private global::Microsoft.UI.Xaml.Controls.Button obj62;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj63;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj64;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj65;
            private global::Cortex.App.Theme.InfoButton obj66;
            private global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj67;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj68;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj69;
            private global::Microsoft.UI.Xaml.Controls.Button obj70;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj71;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj72;
            private global::Cortex.App.Theme.InfoButton obj73;
            private global::Cortex.App.Theme.SettingsDropdown obj74;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj75;
            private global::Cortex.App.Theme.InfoButton obj76;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj77;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj78;
            private global::Microsoft.UI.Xaml.Controls.Border obj79;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj80;
            private global::Microsoft.UI.Xaml.Controls.Button obj81;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj82;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj83;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj85;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj86;
            private global::Microsoft.UI.Xaml.Controls.Button obj87;
            private global::Microsoft.UI.Xaml.Controls.Button obj88;
            private global::Microsoft.UI.Xaml.Controls.Button obj89;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj90;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj91;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj92;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj93;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj94;
            private global::Microsoft.UI.Xaml.Controls.Button obj95;
            private global::Microsoft.UI.Xaml.Controls.Button obj96;
            private global::Cortex.App.Theme.SettingsDropdown obj97;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj98;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj99;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj100;
            private global::Microsoft.UI.Xaml.Controls.Button obj101;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj102;
            private global::Cortex.App.Theme.InfoButton obj103;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj104;
            private global::Microsoft.UI.Xaml.Controls.RadioButton obj105;
            private global::Microsoft.UI.Xaml.Controls.RadioButton obj106;
            private global::Microsoft.UI.Xaml.Controls.RadioButton obj107;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj108;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj109;
            private global::Cortex.App.Theme.InfoButton obj110;
            private global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj111;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj112;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj113;
            private global::Cortex.App.Theme.InfoButton obj114;

            private DesktopControlPage_obj1_BindingsTracking bindingsTracking;

            public DesktopControlPage_obj1_Bindings()
            {
                this.bindingsTracking = new DesktopControlPage_obj1_BindingsTracking(this);
            }

            private void Update_ViewModel_CallKeyNote(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj46, obj, null);
                }
            }
            private void Update_ViewModel_HasCallKeyNote(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj46, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_DesktopModeKeyEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj51, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_ViewModel_DesktopModeKeyInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj54, obj, null);
                }
            }
            private void Update_ViewModel_DictationKeyToken(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj56, obj, null);
                }
            }
            private void Update_ViewModel_CallKeyEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj57, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_ViewModel_CallKeyInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj60, obj, null);
                }
            }
            private void Update_ViewModel_HotkeyDisplay(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj63, obj, null);
                }
            }
            private void Update_ViewModel_HotkeyMessage(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj64, obj, null);
                }
            }
            private void Update_ViewModel_HasHotkeyMessage(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj64, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_WakeWordEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj67, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_ViewModel_WakeWordAvailable(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(this.obj67, obj);
                }
            }
            private void Update_ViewModel_WakeWordLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj67, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj72, obj, null);
                }
            }
            private void Update_ViewModel_WakeWordHint(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj68, obj, null);
                }
            }
            private void Update_ViewModel_WakeWordStatusTone(global::Cortex.App.Shared.Tone obj, int phase)
            {
                Update_Cortex_App_Shared_Ink_M_ToneBrush_3718626479(phase);
            }
            private void Update_ViewModel_WakeWordStatus(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj69, obj, null);
                }
            }
            private void Update_ViewModel_HasWakeWordStatus(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj69, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_WakeWordSettingsLinkTitle(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj70, obj, null);
                }
            }
            private void Update_ViewModel_OpenWakeWordSettingsCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj70, obj, null);
                }
            }
            private void Update_ViewModel_HasWakeWordSettingsLink(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj70, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_WakeWordModelStatus(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj71, obj, null);
                }
            }
            private void Update_ViewModel_HasWakeWordModelStatus(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj71, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_WakeWordInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj73, obj, null);
                }
            }
            private void Update_ViewModel_OrbPinChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_ItemsSource(this.obj74, obj, null);
                }
            }
            private void Update_ViewModel_OrbPinChoice(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_SelectedItem(this.obj74, obj, null);
                }
            }
            private void Update_ViewModel_ChoosesHandsVisibility(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj77, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_ShowsMethod(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj78, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_HasPendingConsent(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj79, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_HasDesktopSetup(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj80, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_PastRunsCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj81, obj, null);
                }
            }
            private void Update_ViewModel_PastRunCount(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj83, obj, null);
                }
            }
            private void Update_ViewModel_HasSetupTask(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj85, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_SetupTaskGoal(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj86, obj, null);
                }
            }
            private void Update_ViewModel_ContinueSetupTaskCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj87, obj, null);
                }
            }
            private void Update_ViewModel_CanContinueSetupTask(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(this.obj87, obj);
                }
            }
            private void Update_ViewModel_DiscardSetupTaskCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj88, obj, null);
                }
            }
            private void Update_ViewModel_CheckDesktopAccessCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj89, obj, null);
                }
            }
            private void Update_ViewModel_CanCheckDesktopAccess(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(this.obj89, obj);
                }
            }
            private void Update_ViewModel_DesktopAccessDetail(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj90, obj, null);
                }
            }
            private void Update_ViewModel_HasDesktopAccessDetail(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj90, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_DesktopAccessStatus(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj92, obj, null);
                }
            }
            private void Update_ViewModel_HasDesktopAccessStatus(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj92, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_ConsentTitle(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj93, obj, null);
                }
            }
            private void Update_ViewModel_ConsentMessage(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj94, obj, null);
                }
            }
            private void Update_ViewModel_CancelConsentCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj95, obj, null);
                }
            }
            private void Update_ViewModel_ConsentConfirm(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj96, obj, null);
                }
            }
            private void Update_ViewModel_ConfirmConsentCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj96, obj, null);
                }
            }
            private void Update_ViewModel_MethodChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_ItemsSource(this.obj97, obj, null);
                }
            }
            private void Update_ViewModel_MethodChoice(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_SelectedItem(this.obj97, obj, null);
                }
            }
            private void Update_ViewModel_MethodDetail(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj98, obj, null);
                }
            }
            private void Update_ViewModel_MethodForced(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj99, obj, null);
                }
            }
            private void Update_ViewModel_HasMethodForced(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj99, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_VisionLine(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj100, obj, null);
                }
            }
            private void Update_ViewModel_HasVisionLine(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj100, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_VisionAction(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj101, obj, null);
                }
            }
            private void Update_ViewModel_VisionActionCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj101, obj, null);
                }
            }
            private void Update_ViewModel_HasVisionAction(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj101, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_IsHandsShowMe(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj105, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_ViewModel_IsHandsGhost(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj106, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_ViewModel_IsHandsOff(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj107, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_ViewModel_DesktopControlEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj111, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Ink_M_ToneBrush_3718626479(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Ink_M_ToneBrush_3718626479"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Shared_Ink_M_ToneBrush_3718626479);
                }
            }
            private void Update_ViewModel_Keys(global::Cortex.App.Settings.TapKeyRecorder obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_ViewModel_Keys(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_Keys_IsRecording(obj.IsRecording, phase);
                        Update_ViewModel_Keys_CanReset(obj.CanReset, phase);
                        Update_ViewModel_Keys_ResetCommand(obj.ResetCommand, phase);
                        Update_ViewModel_Keys_Prompt(obj.Prompt, phase);
                        Update_ViewModel_Keys_Warnings(obj.Warnings, phase);
                        Update_ViewModel_Keys_HasWarnings(obj.HasWarnings, phase);
                        Update_ViewModel_Keys_UseAnywayCommand(obj.UseAnywayCommand, phase);
                        Update_ViewModel_Keys_CancelCommand(obj.CancelCommand, phase);
                        Update_ViewModel_Keys_DesktopModeKeyText(obj.DesktopModeKeyText, phase);
                        Update_ViewModel_Keys_ChangeDesktopModeKeyCommand(obj.ChangeDesktopModeKeyCommand, phase);
                        Update_ViewModel_Keys_IsAvailable(obj.IsAvailable, phase);
                        Update_ViewModel_Keys_CallKeyText(obj.CallKeyText, phase);
                        Update_ViewModel_Keys_ChangeCallKeyCommand(obj.ChangeCallKeyCommand, phase);
                    }
                }
                else
                {
                    if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                    {
                        UpdateFallback_ViewModel_Keys(phase);
                    }
                }
            }
            private void Update_ViewModel_Keys_IsRecording(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj44, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_Keys_CanReset(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj45, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_Keys_ResetCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj45, obj, null);
                }
            }
            private void Update_ViewModel_Keys_Prompt(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj47, obj, null);
                }
            }
            private void Update_ViewModel_Keys_Warnings(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj48, obj, null);
                }
            }
            private void Update_ViewModel_Keys_HasWarnings(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj48, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj49, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_Keys_UseAnywayCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj49, obj, null);
                }
            }
            private void Update_ViewModel_Keys_CancelCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj50, obj, null);
                }
            }
            private void Update_ViewModel_Keys_DesktopModeKeyText(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj53, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(this.obj53, obj, null);
                }
            }
            private void Update_ViewModel_Keys_ChangeDesktopModeKeyCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj53, obj, null);
                }
            }
            private void Update_ViewModel_Keys_IsAvailable(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj53, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj59, obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void Update_ViewModel_Keys_CallKeyText(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj59, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(this.obj59, obj, null);
                }
            }
            private void Update_ViewModel_Keys_ChangeCallKeyCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj59, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_CallKeyLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj57, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj58, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ControlHint(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj112, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ControlInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj114, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ControlLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj111, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj113, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_DesktopAccessCheck(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj89, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_DesktopAccessLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj91, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_DesktopModeKeyLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj51, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj52, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HandsGhost(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj106, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HandsHint(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj108, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HandsInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj110, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HandsLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj104, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj109, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HandsOff(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj107, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HandsShowMe(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj105, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HotkeyChange(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj62, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HotkeyInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj66, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_HotkeyLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj65, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_KeyCancel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj50, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_KeyChangeCallName(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj59, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_KeyChangeDesktopModeName(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj53, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_KeyReset(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj45, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_KeyUseAnyway(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj49, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MethodInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj103, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MethodLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj97, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj102, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_OrbPinInfo(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj76, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_OrbPinLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj74, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj75, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_PastRunsLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj82, obj, null);
                }
            }
            private void UpdateFallback_ViewModel(int phase)
            {
                UpdateFallback_ViewModel_ShowsAdvanced(phase);
                UpdateFallback_ViewModel_ConfirmingStartOver(phase);
                UpdateFallback_ViewModel_HasPrimaryProject(phase);
                UpdateFallback_ViewModel_ControlApps(phase);
                UpdateFallback_ViewModel_AutoRun(phase);
                UpdateFallback_ViewModel_AutoRunHeldByDesktopMode(phase);
                UpdateFallback_ViewModel_ShowsOrbPin(phase);
                UpdateFallback_ViewModel_HasCallKeyNote(phase);
                UpdateFallback_ViewModel_DesktopModeKeyEnabled(phase);
                UpdateFallback_ViewModel_CallKeyEnabled(phase);
                UpdateFallback_ViewModel_HasHotkeyMessage(phase);
                UpdateFallback_ViewModel_WakeWordEnabled(phase);
                UpdateFallback_ViewModel_WakeWordAvailable(phase);
                UpdateFallback_ViewModel_HasWakeWordStatus(phase);
                UpdateFallback_ViewModel_HasWakeWordSettingsLink(phase);
                UpdateFallback_ViewModel_HasWakeWordModelStatus(phase);
                UpdateFallback_ViewModel_ChoosesHandsVisibility(phase);
                UpdateFallback_ViewModel_ShowsMethod(phase);
                UpdateFallback_ViewModel_HasPendingConsent(phase);
                UpdateFallback_ViewModel_HasDesktopSetup(phase);
                UpdateFallback_ViewModel_HasSetupTask(phase);
                UpdateFallback_ViewModel_HasDesktopAccessDetail(phase);
                UpdateFallback_ViewModel_HasDesktopAccessStatus(phase);
                UpdateFallback_ViewModel_HasMethodForced(phase);
                UpdateFallback_ViewModel_HasVisionLine(phase);
                UpdateFallback_ViewModel_HasVisionAction(phase);
                UpdateFallback_ViewModel_IsHandsShowMe(phase);
                UpdateFallback_ViewModel_IsHandsGhost(phase);
                UpdateFallback_ViewModel_IsHandsOff(phase);
                UpdateFallback_ViewModel_DesktopControlEnabled(phase);
                UpdateFallback_ViewModel_Keys(phase);
            }
            private void UpdateFallback_ViewModel_ShowsAdvanced(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj5, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_ConfirmingStartOver(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj9, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasPrimaryProject(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj22, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_ControlApps(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj30, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_AutoRun(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj34, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_AutoRunHeldByDesktopMode(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj36, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_ShowsOrbPin(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj42, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasCallKeyNote(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj46, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_DesktopModeKeyEnabled(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj51, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_CallKeyEnabled(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj57, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_HasHotkeyMessage(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj64, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_WakeWordEnabled(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj67, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_WakeWordAvailable(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(this.obj67, false);
                }
            }
            private void UpdateFallback_ViewModel_HasWakeWordStatus(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj69, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasWakeWordSettingsLink(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj70, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasWakeWordModelStatus(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj71, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_ChoosesHandsVisibility(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj77, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_ShowsMethod(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj78, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasPendingConsent(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj79, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasDesktopSetup(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj80, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasSetupTask(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj85, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasDesktopAccessDetail(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj90, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasDesktopAccessStatus(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj92, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasMethodForced(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj99, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasVisionLine(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj100, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_HasVisionAction(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj101, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_IsHandsShowMe(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj105, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_IsHandsGhost(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj106, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_IsHandsOff(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj107, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_DesktopControlEnabled(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj111, (global::System.Boolean?)false, null);
                }
            }
            private void UpdateFallback_ViewModel_Keys(int phase)
            {
                UpdateFallback_ViewModel_Keys_IsRecording(phase);
                UpdateFallback_ViewModel_Keys_CanReset(phase);
                UpdateFallback_ViewModel_Keys_HasWarnings(phase);
                UpdateFallback_ViewModel_Keys_IsAvailable(phase);
            }
            private void UpdateFallback_ViewModel_Keys_IsRecording(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj44, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_Keys_CanReset(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj45, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_Keys_HasWarnings(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj48, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj49, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateFallback_ViewModel_Keys_IsAvailable(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj53, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj59, global::Microsoft.UI.Xaml.Visibility.Collapsed);
                }
            }
            private void UpdateTwoWay_30_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.ControlApps = (global::System.Boolean)this.obj30.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_34_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.AutoRun = (global::System.Boolean)this.obj34.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_51_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.DesktopModeKeyEnabled = (global::System.Boolean)this.obj51.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_57_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.CallKeyEnabled = (global::System.Boolean)this.obj57.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_67_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.WakeWordEnabled = (global::System.Boolean)this.obj67.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_105_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.IsHandsShowMe = (global::System.Boolean)this.obj105.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_106_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.IsHandsGhost = (global::System.Boolean)this.obj106.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_107_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.IsHandsOff = (global::System.Boolean)this.obj107.IsChecked;
                        }
                    }
                }
            }
            private void UpdateTwoWay_111_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot != null)
                    {
                        if (this.dataRoot.ViewModel != null)
                        {
                            this.dataRoot.ViewModel.DesktopControlEnabled = (global::System.Boolean)this.obj111.IsChecked;
                        }
                    }
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class DesktopControlPage_obj1_BindingsTracking
            {
                private global::System.WeakReference<DesktopControlPage_obj1_Bindings> weakRefToBindingObj;

                public DesktopControlPage_obj1_BindingsTracking(DesktopControlPage_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<DesktopControlPage_obj1_Bindings>(obj);
                }

                public DesktopControlPage_obj1_Bindings TryGetBindingObject()
                {
                    DesktopControlPage_obj1_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }

                public void ReleaseAllListeners()
                {
                    UpdateChildListeners_ViewModel(null);
                    UpdateChildListeners_ViewModel_Keys(null);
                }

                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    DesktopControlPage_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Cortex.App.Settings.DesktopControlSettingsViewModel obj = sender as global::Cortex.App.Settings.DesktopControlSettingsViewModel;
                        if (global::System.String.IsNullOrEmpty(propName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_ViewModel_ShowsAdvanced(obj.ShowsAdvanced, DATA_CHANGED);
                                bindings.Update_ViewModel_ConfirmingStartOver(obj.ConfirmingStartOver, DATA_CHANGED);
                                bindings.Update_ViewModel_CancelStartOverCommand(obj.CancelStartOverCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_ConfirmStartOverCommand(obj.ConfirmStartOverCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_StartOverCommand(obj.StartOverCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_OpenMicrophoneSettingsCommand(obj.OpenMicrophoneSettingsCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_MusicChoices(obj.MusicChoices, DATA_CHANGED);
                                bindings.Update_ViewModel_MusicChoice(obj.MusicChoice, DATA_CHANGED);
                                bindings.Update_ViewModel_HasPrimaryProject(obj.HasPrimaryProject, DATA_CHANGED);
                                bindings.Update_ViewModel_LinkTone(obj.LinkTone, DATA_CHANGED);
                                bindings.Update_ViewModel_LinkText(obj.LinkText, DATA_CHANGED);
                                bindings.Update_ViewModel_ControlApps(obj.ControlApps, DATA_CHANGED);
                                bindings.Update_ViewModel_AutoRun(obj.AutoRun, DATA_CHANGED);
                                bindings.Update_ViewModel_AutoRunHeldByDesktopMode(obj.AutoRunHeldByDesktopMode, DATA_CHANGED);
                                bindings.Update_ViewModel_ModelPlanChoices(obj.ModelPlanChoices, DATA_CHANGED);
                                bindings.Update_ViewModel_ModelPlanChoice(obj.ModelPlanChoice, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsOrbPin(obj.ShowsOrbPin, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys(obj.Keys, DATA_CHANGED);
                                bindings.Update_ViewModel_CallKeyNote(obj.CallKeyNote, DATA_CHANGED);
                                bindings.Update_ViewModel_HasCallKeyNote(obj.HasCallKeyNote, DATA_CHANGED);
                                bindings.Update_ViewModel_DesktopModeKeyEnabled(obj.DesktopModeKeyEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_DesktopModeKeyInfo(obj.DesktopModeKeyInfo, DATA_CHANGED);
                                bindings.Update_ViewModel_DictationKeyToken(obj.DictationKeyToken, DATA_CHANGED);
                                bindings.Update_ViewModel_CallKeyEnabled(obj.CallKeyEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_CallKeyInfo(obj.CallKeyInfo, DATA_CHANGED);
                                bindings.Update_ViewModel_HotkeyDisplay(obj.HotkeyDisplay, DATA_CHANGED);
                                bindings.Update_ViewModel_HotkeyMessage(obj.HotkeyMessage, DATA_CHANGED);
                                bindings.Update_ViewModel_HasHotkeyMessage(obj.HasHotkeyMessage, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordEnabled(obj.WakeWordEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordAvailable(obj.WakeWordAvailable, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordLabel(obj.WakeWordLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordHint(obj.WakeWordHint, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordStatusTone(obj.WakeWordStatusTone, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordStatus(obj.WakeWordStatus, DATA_CHANGED);
                                bindings.Update_ViewModel_HasWakeWordStatus(obj.HasWakeWordStatus, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordSettingsLinkTitle(obj.WakeWordSettingsLinkTitle, DATA_CHANGED);
                                bindings.Update_ViewModel_OpenWakeWordSettingsCommand(obj.OpenWakeWordSettingsCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_HasWakeWordSettingsLink(obj.HasWakeWordSettingsLink, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordModelStatus(obj.WakeWordModelStatus, DATA_CHANGED);
                                bindings.Update_ViewModel_HasWakeWordModelStatus(obj.HasWakeWordModelStatus, DATA_CHANGED);
                                bindings.Update_ViewModel_WakeWordInfo(obj.WakeWordInfo, DATA_CHANGED);
                                bindings.Update_ViewModel_OrbPinChoices(obj.OrbPinChoices, DATA_CHANGED);
                                bindings.Update_ViewModel_OrbPinChoice(obj.OrbPinChoice, DATA_CHANGED);
                                bindings.Update_ViewModel_ChoosesHandsVisibility(obj.ChoosesHandsVisibility, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsMethod(obj.ShowsMethod, DATA_CHANGED);
                                bindings.Update_ViewModel_HasPendingConsent(obj.HasPendingConsent, DATA_CHANGED);
                                bindings.Update_ViewModel_HasDesktopSetup(obj.HasDesktopSetup, DATA_CHANGED);
                                bindings.Update_ViewModel_PastRunsCommand(obj.PastRunsCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_PastRunCount(obj.PastRunCount, DATA_CHANGED);
                                bindings.Update_ViewModel_HasSetupTask(obj.HasSetupTask, DATA_CHANGED);
                                bindings.Update_ViewModel_SetupTaskGoal(obj.SetupTaskGoal, DATA_CHANGED);
                                bindings.Update_ViewModel_ContinueSetupTaskCommand(obj.ContinueSetupTaskCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_CanContinueSetupTask(obj.CanContinueSetupTask, DATA_CHANGED);
                                bindings.Update_ViewModel_DiscardSetupTaskCommand(obj.DiscardSetupTaskCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_CheckDesktopAccessCommand(obj.CheckDesktopAccessCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_CanCheckDesktopAccess(obj.CanCheckDesktopAccess, DATA_CHANGED);
                                bindings.Update_ViewModel_DesktopAccessDetail(obj.DesktopAccessDetail, DATA_CHANGED);
                                bindings.Update_ViewModel_HasDesktopAccessDetail(obj.HasDesktopAccessDetail, DATA_CHANGED);
                                bindings.Update_ViewModel_DesktopAccessStatus(obj.DesktopAccessStatus, DATA_CHANGED);
                                bindings.Update_ViewModel_HasDesktopAccessStatus(obj.HasDesktopAccessStatus, DATA_CHANGED);
                                bindings.Update_ViewModel_ConsentTitle(obj.ConsentTitle, DATA_CHANGED);
                                bindings.Update_ViewModel_ConsentMessage(obj.ConsentMessage, DATA_CHANGED);
                                bindings.Update_ViewModel_CancelConsentCommand(obj.CancelConsentCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_ConsentConfirm(obj.ConsentConfirm, DATA_CHANGED);
                                bindings.Update_ViewModel_ConfirmConsentCommand(obj.ConfirmConsentCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_MethodChoices(obj.MethodChoices, DATA_CHANGED);
                                bindings.Update_ViewModel_MethodChoice(obj.MethodChoice, DATA_CHANGED);
                                bindings.Update_ViewModel_MethodDetail(obj.MethodDetail, DATA_CHANGED);
                                bindings.Update_ViewModel_MethodForced(obj.MethodForced, DATA_CHANGED);
                                bindings.Update_ViewModel_HasMethodForced(obj.HasMethodForced, DATA_CHANGED);
                                bindings.Update_ViewModel_VisionLine(obj.VisionLine, DATA_CHANGED);
                                bindings.Update_ViewModel_HasVisionLine(obj.HasVisionLine, DATA_CHANGED);
                                bindings.Update_ViewModel_VisionAction(obj.VisionAction, DATA_CHANGED);
                                bindings.Update_ViewModel_VisionActionCommand(obj.VisionActionCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_HasVisionAction(obj.HasVisionAction, DATA_CHANGED);
                                bindings.Update_ViewModel_IsHandsShowMe(obj.IsHandsShowMe, DATA_CHANGED);
                                bindings.Update_ViewModel_IsHandsGhost(obj.IsHandsGhost, DATA_CHANGED);
                                bindings.Update_ViewModel_IsHandsOff(obj.IsHandsOff, DATA_CHANGED);
                                bindings.Update_ViewModel_DesktopControlEnabled(obj.DesktopControlEnabled, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "ShowsAdvanced":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsAdvanced(obj.ShowsAdvanced, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ConfirmingStartOver":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ConfirmingStartOver(obj.ConfirmingStartOver, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CancelStartOverCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CancelStartOverCommand(obj.CancelStartOverCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ConfirmStartOverCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ConfirmStartOverCommand(obj.ConfirmStartOverCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "StartOverCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_StartOverCommand(obj.StartOverCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OpenMicrophoneSettingsCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OpenMicrophoneSettingsCommand(obj.OpenMicrophoneSettingsCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MusicChoices":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MusicChoices(obj.MusicChoices, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MusicChoice":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MusicChoice(obj.MusicChoice, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasPrimaryProject":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasPrimaryProject(obj.HasPrimaryProject, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "LinkTone":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_LinkTone(obj.LinkTone, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "LinkText":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_LinkText(obj.LinkText, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ControlApps":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ControlApps(obj.ControlApps, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "AutoRun":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_AutoRun(obj.AutoRun, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "AutoRunHeldByDesktopMode":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_AutoRunHeldByDesktopMode(obj.AutoRunHeldByDesktopMode, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ModelPlanChoices":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ModelPlanChoices(obj.ModelPlanChoices, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ModelPlanChoice":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ModelPlanChoice(obj.ModelPlanChoice, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowsOrbPin":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsOrbPin(obj.ShowsOrbPin, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Keys":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys(obj.Keys, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CallKeyNote":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CallKeyNote(obj.CallKeyNote, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasCallKeyNote":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasCallKeyNote(obj.HasCallKeyNote, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DesktopModeKeyEnabled":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DesktopModeKeyEnabled(obj.DesktopModeKeyEnabled, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DesktopModeKeyInfo":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DesktopModeKeyInfo(obj.DesktopModeKeyInfo, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DictationKeyToken":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DictationKeyToken(obj.DictationKeyToken, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CallKeyEnabled":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CallKeyEnabled(obj.CallKeyEnabled, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CallKeyInfo":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CallKeyInfo(obj.CallKeyInfo, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HotkeyDisplay":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HotkeyDisplay(obj.HotkeyDisplay, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HotkeyMessage":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HotkeyMessage(obj.HotkeyMessage, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasHotkeyMessage":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasHotkeyMessage(obj.HasHotkeyMessage, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordEnabled":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordEnabled(obj.WakeWordEnabled, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordAvailable":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordAvailable(obj.WakeWordAvailable, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordLabel(obj.WakeWordLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordHint":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordHint(obj.WakeWordHint, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordStatusTone":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordStatusTone(obj.WakeWordStatusTone, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordStatus":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordStatus(obj.WakeWordStatus, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasWakeWordStatus":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasWakeWordStatus(obj.HasWakeWordStatus, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordSettingsLinkTitle":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordSettingsLinkTitle(obj.WakeWordSettingsLinkTitle, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OpenWakeWordSettingsCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OpenWakeWordSettingsCommand(obj.OpenWakeWordSettingsCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasWakeWordSettingsLink":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasWakeWordSettingsLink(obj.HasWakeWordSettingsLink, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordModelStatus":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordModelStatus(obj.WakeWordModelStatus, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasWakeWordModelStatus":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasWakeWordModelStatus(obj.HasWakeWordModelStatus, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "WakeWordInfo":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_WakeWordInfo(obj.WakeWordInfo, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OrbPinChoices":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OrbPinChoices(obj.OrbPinChoices, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OrbPinChoice":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OrbPinChoice(obj.OrbPinChoice, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ChoosesHandsVisibility":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ChoosesHandsVisibility(obj.ChoosesHandsVisibility, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowsMethod":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsMethod(obj.ShowsMethod, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasPendingConsent":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasPendingConsent(obj.HasPendingConsent, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasDesktopSetup":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasDesktopSetup(obj.HasDesktopSetup, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "PastRunsCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_PastRunsCommand(obj.PastRunsCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "PastRunCount":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_PastRunCount(obj.PastRunCount, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasSetupTask":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasSetupTask(obj.HasSetupTask, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SetupTaskGoal":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SetupTaskGoal(obj.SetupTaskGoal, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ContinueSetupTaskCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ContinueSetupTaskCommand(obj.ContinueSetupTaskCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CanContinueSetupTask":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CanContinueSetupTask(obj.CanContinueSetupTask, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DiscardSetupTaskCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DiscardSetupTaskCommand(obj.DiscardSetupTaskCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CheckDesktopAccessCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CheckDesktopAccessCommand(obj.CheckDesktopAccessCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CanCheckDesktopAccess":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CanCheckDesktopAccess(obj.CanCheckDesktopAccess, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DesktopAccessDetail":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DesktopAccessDetail(obj.DesktopAccessDetail, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasDesktopAccessDetail":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasDesktopAccessDetail(obj.HasDesktopAccessDetail, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DesktopAccessStatus":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DesktopAccessStatus(obj.DesktopAccessStatus, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasDesktopAccessStatus":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasDesktopAccessStatus(obj.HasDesktopAccessStatus, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ConsentTitle":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ConsentTitle(obj.ConsentTitle, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ConsentMessage":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ConsentMessage(obj.ConsentMessage, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CancelConsentCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CancelConsentCommand(obj.CancelConsentCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ConsentConfirm":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ConsentConfirm(obj.ConsentConfirm, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ConfirmConsentCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ConfirmConsentCommand(obj.ConfirmConsentCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MethodChoices":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MethodChoices(obj.MethodChoices, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MethodChoice":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MethodChoice(obj.MethodChoice, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MethodDetail":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MethodDetail(obj.MethodDetail, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MethodForced":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MethodForced(obj.MethodForced, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasMethodForced":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasMethodForced(obj.HasMethodForced, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "VisionLine":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_VisionLine(obj.VisionLine, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasVisionLine":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasVisionLine(obj.HasVisionLine, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "VisionAction":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_VisionAction(obj.VisionAction, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "VisionActionCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_VisionActionCommand(obj.VisionActionCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasVisionAction":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasVisionAction(obj.HasVisionAction, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsHandsShowMe":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsHandsShowMe(obj.IsHandsShowMe, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsHandsGhost":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsHandsGhost(obj.IsHandsGhost, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsHandsOff":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsHandsOff(obj.IsHandsOff, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DesktopControlEnabled":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DesktopControlEnabled(obj.DesktopControlEnabled, DATA_CHANGED);
                                    }
                                    break;
                                }
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                private global::Cortex.App.Settings.DesktopControlSettingsViewModel cache_ViewModel = null;
                public void UpdateChildListeners_ViewModel(global::Cortex.App.Settings.DesktopControlSettingsViewModel obj)
                {
                    if (obj != cache_ViewModel)
                    {
                        if (cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel).PropertyChanged -= PropertyChanged_ViewModel;
                            cache_ViewModel = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel;
                        }
                    }
                }
                public void PropertyChanged_ViewModel_Keys(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    DesktopControlPage_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Cortex.App.Settings.TapKeyRecorder obj = sender as global::Cortex.App.Settings.TapKeyRecorder;
                        if (global::System.String.IsNullOrEmpty(propName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_ViewModel_Keys_IsRecording(obj.IsRecording, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_CanReset(obj.CanReset, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_ResetCommand(obj.ResetCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_Prompt(obj.Prompt, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_Warnings(obj.Warnings, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_HasWarnings(obj.HasWarnings, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_UseAnywayCommand(obj.UseAnywayCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_CancelCommand(obj.CancelCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_DesktopModeKeyText(obj.DesktopModeKeyText, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_ChangeDesktopModeKeyCommand(obj.ChangeDesktopModeKeyCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_IsAvailable(obj.IsAvailable, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_CallKeyText(obj.CallKeyText, DATA_CHANGED);
                                bindings.Update_ViewModel_Keys_ChangeCallKeyCommand(obj.ChangeCallKeyCommand, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "IsRecording":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_IsRecording(obj.IsRecording, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CanReset":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_CanReset(obj.CanReset, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ResetCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_ResetCommand(obj.ResetCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Prompt":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_Prompt(obj.Prompt, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Warnings":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_Warnings(obj.Warnings, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasWarnings":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_HasWarnings(obj.HasWarnings, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "UseAnywayCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_UseAnywayCommand(obj.UseAnywayCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CancelCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_CancelCommand(obj.CancelCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DesktopModeKeyText":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_DesktopModeKeyText(obj.DesktopModeKeyText, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ChangeDesktopModeKeyCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_ChangeDesktopModeKeyCommand(obj.ChangeDesktopModeKeyCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsAvailable":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_IsAvailable(obj.IsAvailable, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CallKeyText":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_CallKeyText(obj.CallKeyText, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ChangeCallKeyCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Keys_ChangeCallKeyCommand(obj.ChangeCallKeyCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                private global::Cortex.App.Settings.TapKeyRecorder cache_ViewModel_Keys = null;
                public void UpdateChildListeners_ViewModel_Keys(global::Cortex.App.Settings.TapKeyRecorder obj)
                {
                    if (obj != cache_ViewModel_Keys)
                    {
                        if (cache_ViewModel_Keys != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Keys).PropertyChanged -= PropertyChanged_ViewModel_Keys;
                            cache_ViewModel_Keys = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_Keys = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Keys;
                        }
                    }
                }
                public void RegisterTwoWayListener_30(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_30_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_34(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_34_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_51(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_51_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_57(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_57_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_67(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_67_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_105(global::Microsoft.UI.Xaml.Controls.RadioButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_105_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_106(global::Microsoft.UI.Xaml.Controls.RadioButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_106_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_107(global::Microsoft.UI.Xaml.Controls.RadioButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_107_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_111(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_111_IsChecked();
                        }
                    });
                }
            }
        }
    }
}

#pragma warning restore 1591
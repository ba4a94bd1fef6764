#pragma warning disable 1591

namespace Cortex.App.Call
{
    partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.Grid Root; 
        private global::Cortex.App.Theme.RebrandTexture Artwork; 
        private global::Microsoft.UI.Xaml.Controls.Grid RebrandStage; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Header; 
        private global::Microsoft.UI.Xaml.Controls.Border Panel; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Sides; 
        private global::Microsoft.UI.Xaml.Controls.Button EndPill; 
        private global::Cortex.App.Call.CallToggleButton DevicesButton; 
        private global::Microsoft.UI.Xaml.Controls.Grid PanelContent; 
        private global::Microsoft.UI.Xaml.Controls.Grid TranscriptArea; 
        private global::Cortex.App.Call.CallCopyButton CopyTranscriptButton; 
        private global::Microsoft.UI.Xaml.Controls.Grid StatusRow; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer Cards; 
        private global::Cortex.App.Call.CallFade CardsFade; 
        private global::Microsoft.UI.Xaml.Controls.Border ComposerBox; 
        private global::Microsoft.UI.Xaml.Controls.TextBox Composer; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel CardStack; 
        private global::Microsoft.UI.Xaml.Controls.ContentControl Pinned; 
        private global::Microsoft.UI.Xaml.Controls.Grid StatusLine; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock StatusText; 
        private global::Microsoft.UI.Xaml.Controls.Button OfflineConfirm; 
        private global::Microsoft.UI.Xaml.Controls.Button OfflineCancel; 
        private global::Microsoft.UI.Xaml.Documents.Hyperlink WorkOfflineLink; 
        private global::Microsoft.UI.Xaml.Documents.Hyperlink RetryLink; 
        private global::Microsoft.UI.Xaml.Documents.Hyperlink ModelDownloadLink; 
        private global::Microsoft.UI.Xaml.Documents.Hyperlink SpeechServerRestartLink; 
        private global::Microsoft.UI.Xaml.Documents.Hyperlink VoiceRuntimeLink; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer TranscriptScroll; 
        private global::Cortex.App.Call.CallFade TranscriptFade; 
        private global::Microsoft.UI.Xaml.Controls.Button CatchUpChip; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel TranscriptStack; 
        private global::Microsoft.UI.Xaml.Controls.ItemsControl TranscriptRows; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock NoticeLine; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer NotesAbove; 
        private global::Microsoft.UI.Xaml.Controls.Border TopCard; 
        private global::Cortex.App.Call.TranslateCaptionsPanel TranslateCaptions; 
        private global::Microsoft.UI.Xaml.Controls.Button OrbButton; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel CallLine; 
        private global::Microsoft.UI.Xaml.Controls.Primitives.Popup ModesPickerPopup; 
        private global::Microsoft.UI.Xaml.Controls.Border TalkPill; 
        private global::Microsoft.UI.Xaml.Controls.Border TranslatePill; 
        private global::Microsoft.UI.Xaml.Controls.Border DesktopPill; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel CodingPillStack; 
        private global::Microsoft.UI.Xaml.Controls.Border DictationPill; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel NotesPillStack; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock NotesStatusText; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel NotesRunsOn; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock CaptureTitle; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock DesktopTitle; 
        private global::Microsoft.UI.Xaml.Controls.Primitives.Popup TranslatePickerPopup; 
        private global::Cortex.App.Call.TranslatePickerPanel TranslatePickerPanel; 
        private global::Microsoft.UI.Xaml.Controls.Button TranslateNameOpener; 
        private global::Microsoft.UI.Xaml.Controls.Button TranslatePickerOpener; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock TranslateTitle; 
        private global::Cortex.App.Modes.ModesPickerPanel ModesPickerPanel; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock Clock; 
        private global::Cortex.App.Theme.RebrandOrb Orb; 
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Call/CallView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        private interface ICallView_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }

#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
#pragma warning disable 0649
        private ICallView_Bindings Bindings;
#pragma warning restore 0649
#pragma warning restore 0169

        // The rest of the XAML compiler's .g.cs half that the committed fragments do not hold: the
        // view's own binding connector, the binding setters, and the pieces of two binding classes.

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
            switch(connectionId)
            {
            case 1: // src\Call\CallView.xaml line 1
                {
                    global::Microsoft.UI.Xaml.Controls.UserControl element1 = (global::Microsoft.UI.Xaml.Controls.UserControl)target;
                    CallView_obj1_Bindings bindings = new CallView_obj1_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(this);
                    this.Bindings = bindings;
                    element1.Loading += bindings.Loading;
                }
                break;
            case 54: // the transcript's user bubble
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element54 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    CallView_obj54_Bindings bindings = new CallView_obj54_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element54.DataContext);
                    element54.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element54, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element54, bindings);
                }
                break;
            case 61: // the transcript's line
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element61 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    CallView_obj61_Bindings bindings = new CallView_obj61_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element61.DataContext);
                    element61.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element61, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element61, bindings);
                }
                break;
            case 68: // Cortex's prose
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element68 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    CallView_obj68_Bindings bindings = new CallView_obj68_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element68.DataContext);
                    element68.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element68, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element68, bindings);
                }
                break;
            case 81: // a translated turn
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element81 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    CallView_obj81_Bindings bindings = new CallView_obj81_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element81.DataContext);
                    element81.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element81, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element81, bindings);
                }
                break;
            case 165: // an interim line
                {
                    global::Microsoft.UI.Xaml.Controls.ContentControl element165 = (global::Microsoft.UI.Xaml.Controls.ContentControl)target;
                    CallView_obj165_Bindings bindings = new CallView_obj165_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element165.DataContext);
                    element165.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element165, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element165, bindings);
                }
                break;
            }
            return returnValue;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private static class XamlBindingSetters
        {
            public static void Set_Cortex_App_Call_CallCopyButton_Label(global::Cortex.App.Call.CallCopyButton obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Label = value ?? global::System.String.Empty;
            }
            public static void Set_Cortex_App_Call_CallCopyButton_Text(global::Cortex.App.Call.CallCopyButton obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Cortex_App_Call_CallStatusBars_IsLive(global::Cortex.App.Call.CallStatusBars obj, global::System.Boolean value)
            {
                obj.IsLive = value;
            }
            public static void Set_Cortex_App_Call_CallToggleButton_IsActive(global::Cortex.App.Call.CallToggleButton obj, global::System.Boolean value)
            {
                obj.IsActive = value;
            }
            public static void Set_Cortex_App_Call_Coding_CodingGuideView_Guide(global::Cortex.App.Call.Coding.CodingGuideView obj, global::Cortex.App.Call.Coding.CodingGuide value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Cortex.App.Call.Coding.CodingGuide)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Cortex.App.Call.Coding.CodingGuide), targetNullValue);
                }
                obj.Guide = value;
            }
            public static void Set_Cortex_App_Call_Coding_CodingSessionPanelView_Panel(global::Cortex.App.Call.Coding.CodingSessionPanelView obj, global::Cortex.App.Call.Coding.CodingSessionPanelViewModel value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Cortex.App.Call.Coding.CodingSessionPanelViewModel)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Cortex.App.Call.Coding.CodingSessionPanelViewModel), targetNullValue);
                }
                obj.Panel = value;
            }
            public static void Set_Cortex_App_Call_TranslateCaptionsPanel_Call(global::Cortex.App.Call.TranslateCaptionsPanel obj, global::Cortex.App.ViewModels.CallViewModel value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Cortex.App.ViewModels.CallViewModel)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Cortex.App.ViewModels.CallViewModel), targetNullValue);
                }
                obj.Call = value;
            }
            public static void Set_Cortex_App_Call_TranslatePickerPanel_Picker(global::Cortex.App.Call.TranslatePickerPanel obj, global::Cortex.App.ViewModels.TranslatePickerViewModel value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Cortex.App.ViewModels.TranslatePickerViewModel)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Cortex.App.ViewModels.TranslatePickerViewModel), targetNullValue);
                }
                obj.Picker = value;
            }
            public static void Set_Cortex_App_Modes_ModesPickerPanel_Picker(global::Cortex.App.Modes.ModesPickerPanel obj, global::Cortex.App.Modes.ModesPickerViewModel value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Cortex.App.Modes.ModesPickerViewModel)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Cortex.App.Modes.ModesPickerViewModel), targetNullValue);
                }
                obj.Picker = value;
            }
            public static void Set_Cortex_App_Theme_RebrandOrb_Activity(global::Cortex.App.Theme.RebrandOrb obj, global::Cortex.Core.Appearance.Orb.OrbActivity value)
            {
                obj.Activity = value;
            }
            public static void Set_Cortex_App_Theme_RebrandOrb_Level(global::Cortex.App.Theme.RebrandOrb obj, global::System.Double value)
            {
                obj.Level = value;
            }
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_AccessibilityView(global::Microsoft.UI.Xaml.DependencyObject obj, global::Microsoft.UI.Xaml.Automation.Peers.AccessibilityView value)
            {
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetAccessibilityView(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetHelpText(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_ItemStatus(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetItemStatus(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(global::Microsoft.UI.Xaml.Controls.ContentControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.Content = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(global::Microsoft.UI.Xaml.Controls.Control obj, global::System.Boolean value)
            {
                obj.IsEnabled = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(global::Microsoft.UI.Xaml.Controls.ItemsControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.ItemsSource = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase obj, global::System.Windows.Input.ICommand value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Windows.Input.ICommand)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Windows.Input.ICommand), targetNullValue);
                }
                obj.Command = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::Microsoft.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Media.Brush), targetNullValue);
                }
                obj.Foreground = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBox_Text(global::Microsoft.UI.Xaml.Controls.TextBox obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Documents_Hyperlink_IsTabStop(global::Microsoft.UI.Xaml.Documents.Hyperlink obj, global::System.Boolean value)
            {
                obj.IsTabStop = value;
            }
            public static void Set_Microsoft_UI_Xaml_Documents_Run_Text(global::Microsoft.UI.Xaml.Documents.Run obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_FrameworkElement_Margin(global::Microsoft.UI.Xaml.FrameworkElement obj, global::Microsoft.UI.Xaml.Thickness value)
            {
                obj.Margin = value;
            }
            public static void Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(global::Microsoft.UI.Xaml.Shapes.Shape obj, global::Microsoft.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Media.Brush), targetNullValue);
                }
                obj.Fill = value;
            }
            public static void Set_Microsoft_UI_Xaml_Shapes_Shape_Stroke(global::Microsoft.UI.Xaml.Shapes.Shape obj, global::Microsoft.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Media.Brush), targetNullValue);
                }
                obj.Stroke = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_IsHitTestVisible(global::Microsoft.UI.Xaml.UIElement obj, global::System.Boolean value)
            {
                obj.IsHitTestVisible = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_IsTabStop(global::Microsoft.UI.Xaml.UIElement obj, global::System.Boolean value)
            {
                obj.IsTabStop = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_Opacity(global::Microsoft.UI.Xaml.UIElement obj, global::System.Double value)
            {
                obj.Opacity = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_Visibility(global::Microsoft.UI.Xaml.UIElement obj, global::Microsoft.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
        }

        private partial class CallView_obj54_Bindings
        {
            private global::Cortex.App.ViewModels.TranscriptEntry dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj54;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj55;
            private global::Cortex.App.Call.CallCopyButton obj56;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj57;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj58;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj59;
            private CallView_obj54_BindingsTracking bindingsTracking;
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            public CallView_obj54_Bindings()
            {
                bindingsTracking = new CallView_obj54_BindingsTracking(this);
            }
        }

        private partial class CallView_obj1_Bindings
        {
            private delegate void InvokeFunctionDelegate(int phase);

            private void Update_Cortex_App_Modes_ModesText_TalkName(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj216, obj, null);
                }
            }

            private void Update_Cortex_App_Call_CallView_M_TitleGlyph_1813094984(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_TitleGlyph_1813094984"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_TitleGlyph_1813094984);
                }
            }

            private void Update_Cortex_App_Call_CallView_M_IfStarted_1809265583(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_IfStarted_1809265583"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_IfStarted_1809265583);
                }
            }

            private void Update_ViewModel_ModesPicker(global::Cortex.App.Modes.ModesPickerViewModel obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Modes_ModesPickerPanel_Picker(obj218, obj, null);
                }
            }

            private void Update_ViewModel_CallStartedAt(global::System.DateTimeOffset? obj, int phase)
            {
                Update_Cortex_App_Call_CallView_M_IfStarted_1809265583(phase);
            }

            private void Update_ViewModel_OrbActivity(global::Cortex.Core.Appearance.Orb.OrbActivity obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Theme_RebrandOrb_Activity(obj222, obj);
                }
            }

            private void Update_ViewModel_OrbLevel(double obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Theme_RebrandOrb_Level(obj222, obj);
                }
            }

            private partial class CallView_obj1_BindingsTracking
            {
                private global::System.WeakReference<CallView_obj1_Bindings> weakRefToBindingObj;

                public CallView_obj1_BindingsTracking(CallView_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<CallView_obj1_Bindings>(obj);
                }

                public CallView_obj1_Bindings TryGetBindingObject()
                {
                    CallView_obj1_Bindings bindingObject = null;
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
                    UpdateChildListeners_ViewModel_CodingPanel(null);
                    if (cache121 != null)
                    {
                        cache121.TextChanged -= TextChanged_121;
                        cache121 = null;
                    }
                }

                private global::Microsoft.UI.Xaml.Controls.TextBox cache121;

                public void RegisterTwoWayListener_121(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    cache121 = sourceObject;
                    sourceObject.TextChanged += TextChanged_121;
                }

                // The composer's text goes back to the view model's draft as it is typed.
                private void TextChanged_121(object sender, global::Microsoft.UI.Xaml.Controls.TextChangedEventArgs e)
                {
                    CallView_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null && bindings.dataRoot?.ViewModel is { } viewModel)
                    {
                        viewModel.Draft = bindings.obj121.Text;
                    }
                }

                private global::Cortex.App.ViewModels.CallViewModel cache_ViewModel = null;

                public void UpdateChildListeners_ViewModel(global::Cortex.App.ViewModels.CallViewModel obj)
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

                private global::Cortex.App.Call.Coding.CodingSessionPanelViewModel cache_ViewModel_CodingPanel = null;

                public void UpdateChildListeners_ViewModel_CodingPanel(global::Cortex.App.Call.Coding.CodingSessionPanelViewModel obj)
                {
                    if (obj != cache_ViewModel_CodingPanel)
                    {
                        if (cache_ViewModel_CodingPanel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_CodingPanel).PropertyChanged -= PropertyChanged_ViewModel_CodingPanel;
                            cache_ViewModel_CodingPanel = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_CodingPanel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_CodingPanel;
                        }
                    }
                }

                // The panel's own properties are read by the panel view; a change here only
                // re-hands the panel to it.
                private void PropertyChanged_ViewModel_CodingPanel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    CallView_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null && sender is global::Cortex.App.Call.Coding.CodingSessionPanelViewModel panel)
                    {
                        bindings.Update_ViewModel_CodingPanel(panel, DATA_CHANGED);
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
            }
        }

        private partial class CallView_obj81_Bindings
        {
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }
        }
    }
}

#pragma warning restore 1591

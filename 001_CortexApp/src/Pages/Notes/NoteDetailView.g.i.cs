// The XAML compiler's .g.i.cs half of NoteDetailView (absent from the first commit), with the members of its
// .g.cs half that no committed piece holds: the view's Connect/GetBindingConnector, the binding setters and the
// rest of the steps template's bindings.
#pragma warning disable 1591

namespace Cortex.App.Pages.Notes
{
    partial class NoteDetailView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        private global::Microsoft.UI.Xaml.Controls.ItemsControl ActionRowsList; 
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        private global::Microsoft.UI.Xaml.Controls.ItemsControl TurnsList; 
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///src/Pages/Notes/NoteDetailView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }

        partial void UnloadObject(global::Microsoft.UI.Xaml.DependencyObject unloadableObject);

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        private interface INoteDetailView_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
        private INoteDetailView_Bindings Bindings;
#pragma warning restore 0169

        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 2: // Pages\Notes\NoteDetailView.xaml
                {
                    this.ActionRowsList = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                }
                break;
            case 3: // Pages\Notes\NoteDetailView.xaml
                {
                    this.TurnsList = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                }
                break;
            default:
                break;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
            switch(connectionId)
            {
            case 1: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.UserControl element1 = (global::Microsoft.UI.Xaml.Controls.UserControl)target;
                    NoteDetailView_obj1_Bindings bindings = new NoteDetailView_obj1_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(this);
                    bindings.SetConverterLookupRoot(this);
                    this.Bindings = bindings;
                    element1.Loading += bindings.Loading;
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element1, bindings);
                }
                break;
            case 62: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element62 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    NoteDetailView_obj62_Bindings bindings = new NoteDetailView_obj62_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element62.DataContext);
                    element62.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element62, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element62, bindings);
                }
                break;
            case 68: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element68 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    NoteDetailView_obj68_Bindings bindings = new NoteDetailView_obj68_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element68.DataContext);
                    element68.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element68, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element68, bindings);
                }
                break;
            case 90: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element90 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    NoteDetailView_obj90_Bindings bindings = new NoteDetailView_obj90_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element90.DataContext);
                    element90.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element90, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element90, bindings);
                }
                break;
            }
            return returnValue;
        }

        private sealed partial class NoteDetailView_obj90_Bindings
        {
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid obj = obj90.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (obj != null)
                        {
                            obj.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_((global::Cortex.App.Pages.Notes.NoteStep) item, 1 << phase);
            }

            public void Recycle()
            {
            }

            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }

            public void Update()
            {
                Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                if (newDataRoot != null)
                {
                    dataRoot = (global::Cortex.App.Pages.Notes.NoteStep) newDataRoot;
                    return true;
                }
                return false;
            }

            private void Update_(global::Cortex.App.Pages.Notes.NoteStep obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Marker(obj.Marker, phase);
                        Update_Text(obj.Text, phase);
                    }
                }
            }
            private void Update_Marker(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj91, obj, null);
                }
            }
            private void Update_Text(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj92, obj, null);
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal static class XamlBindingSetters
        {
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ColumnDefinition_Width(global::Microsoft.UI.Xaml.Controls.ColumnDefinition obj, global::Microsoft.UI.Xaml.GridLength value)
            {
                obj.Width = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(global::Microsoft.UI.Xaml.Controls.ContentControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.Content = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Grid_Column(global::Microsoft.UI.Xaml.FrameworkElement obj, global::System.Int32 value)
            {
                global::Microsoft.UI.Xaml.Controls.Grid.SetColumn(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Grid_ColumnSpan(global::Microsoft.UI.Xaml.FrameworkElement obj, global::System.Int32 value)
            {
                global::Microsoft.UI.Xaml.Controls.Grid.SetColumnSpan(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(global::Microsoft.UI.Xaml.Controls.ItemsControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.ItemsSource = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Command(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem obj, global::System.Windows.Input.ICommand value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Windows.Input.ICommand)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Windows.Input.ICommand), targetNullValue);
                }
                obj.Command = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Text(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase obj, global::System.Windows.Input.ICommand value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Windows.Input.ICommand)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Windows.Input.ICommand), targetNullValue);
                }
                obj.Command = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj, global::System.Nullable<global::System.Boolean> value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Nullable<global::System.Boolean>)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Nullable<global::System.Boolean>), targetNullValue);
                }
                obj.IsChecked = value;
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
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_TextDecorations(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::Windows.UI.Text.TextDecorations value)
            {
                obj.TextDecorations = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBox_PlaceholderText(global::Microsoft.UI.Xaml.Controls.TextBox obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.PlaceholderText = value ?? global::System.String.Empty;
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
            public static void Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(global::Microsoft.UI.Xaml.Shapes.Shape obj, global::Microsoft.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Media.Brush), targetNullValue);
                }
                obj.Fill = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_IsHitTestVisible(global::Microsoft.UI.Xaml.UIElement obj, global::System.Boolean value)
            {
                obj.IsHitTestVisible = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_IsTabStop(global::Microsoft.UI.Xaml.UIElement obj, global::System.Boolean value)
            {
                obj.IsTabStop = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_Visibility(global::Microsoft.UI.Xaml.UIElement obj, global::Microsoft.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
        }
    }
}

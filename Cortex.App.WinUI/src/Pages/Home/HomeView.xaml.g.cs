#pragma warning disable 1591

namespace Cortex.App.Pages.Home
{
    /// <summary>
    /// HomeView
    /// </summary>
    public sealed partial class HomeView : global::Microsoft.UI.Xaml.Controls.UserControl
    {

        private partial class HomeView_obj3_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IHomeView_Bindings
        {
            private global::System.WeakReference obj3;

            private void Update_Row_Prompt(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    if (obj3.Target as global::Microsoft.UI.Xaml.Controls.Button != null)
                    {
                        global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip((obj3.Target as global::Microsoft.UI.Xaml.Controls.Button), obj, null);
                    }
                    if (obj3.Target as global::Microsoft.UI.Xaml.Controls.Button != null)
                    {
                        global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((obj3.Target as global::Microsoft.UI.Xaml.Controls.Button), obj, null);
                    }
                }
            }
        };

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private class HomeView_obj5_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IHomeView_Bindings
        {
            private global::Cortex.App.Pages.Home.StudioNeedsYouCard dataRoot;

            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = 0x40000000;

            private bool removedDataContextHandler = false;


            private global::System.WeakReference obj5;
            private global::Microsoft.UI.Xaml.Controls.ContentControl obj6;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj7;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj8;
            private global::Microsoft.UI.Xaml.Controls.Button obj9;

            private System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();

            HomeView_obj5_BindingsTracking bindingsTracking;

            public HomeView_obj5_Bindings()
            {
                bindingsTracking = new HomeView_obj5_BindingsTracking(this);
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    default:
                    {
                    }
                    break;
                    case 5:
                        obj5 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target));
                    break;
                    case 6:
                        obj6 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ContentControl>(target);
                    break;
                    case 7:
                        obj7 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                    case 8:
                        obj8 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                    case 9:
                        obj9 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                Recycle();
            }

            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;

                    SetDataRoot(item);

                    // If getting phase 0, go ahead and remove
                    // the DataContextChanged event handler, we only
                    // had it there so that we could get the first
                    // DataContext for phase 0 binding, and it's
                    // slow to have it continue there, all the rest
                    // of the DataContext changes are handled through
                    // appropriate handlers.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Border element5 = obj5.Target as global::Microsoft.UI.Xaml.Controls.Border;
                        if (element5 != null)
                        {
                            element5.DataContextChanged -= DataContextChangedHandler;
                        }
                    }

                    initialized = true;
                }

                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.StudioNeedsYouCard>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            // IHomeView_Bindings
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.StudioNeedsYouCard>(newDataRoot);
                    return true;
                }
                return false;
            }

            private bool TryGet_Logo(out global::Cortex.App.Shared.AppLogo val)
            {
                global::Cortex.App.Pages.Home.StudioNeedsYouCard data;
                if (TryGet_(out data) && data != null)
                {
                    val = (global::Cortex.App.Shared.AppLogo)data.Logo;
                    return true;
                }
                val = default(global::Cortex.App.Shared.AppLogo);
                return false;
            }

            private bool TryGet_(out global::Cortex.App.Pages.Home.StudioNeedsYouCard val)
            {
                val = this.dataRoot;
                return true;
            }
            private bool TryGet_EyebrowTone(out global::Cortex.App.Shared.Tone val)
            {
                global::Cortex.App.Pages.Home.StudioNeedsYouCard data;
                if (TryGet_(out data) && data != null)
                {
                    val = (global::Cortex.App.Shared.Tone)data.EyebrowTone;
                    return true;
                }
                val = default(global::Cortex.App.Shared.Tone);
                return false;
            }
            private bool TryGet_Eyebrow(out global::System.String val)
            {
                global::Cortex.App.Pages.Home.StudioNeedsYouCard data;
                if (TryGet_(out data) && data != null)
                {
                    val = (global::System.String)data.Eyebrow;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }
            
            private void Invoke_Cortex_App_Pages_Home_HomeView_M_NeedsYouArt_2933275975(int phase)
            {
                global::Cortex.App.Shared.AppLogo param0;
                if (!this.TryGet_Logo(out param0))
                    return;
                global::Microsoft.UI.Xaml.FrameworkElement value = (global::Microsoft.UI.Xaml.FrameworkElement)global::Cortex.App.Pages.Home.HomeView.NeedsYouArt(param0)
;
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj6, value, null);
                }
            }
            
            private void Invoke_Cortex_App_Shared_Ink_M_ToneBrush_1079243809(int phase)
            {
                global::Cortex.App.Shared.Tone param0;
                if (!this.TryGet_EyebrowTone(out param0))
                    return;
                global::Microsoft.UI.Xaml.Media.Brush value = (global::Microsoft.UI.Xaml.Media.Brush)global::Cortex.App.Shared.Ink.ToneBrush(param0)
;
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(this.obj7, value, null);
                }
            }
            
            private void Invoke_Cortex_App_Theme_StudioLook_M_Label_3349797237(int phase)
            {
                global::System.String param0;
                if (!this.TryGet_Eyebrow(out param0))
                    return;
                global::System.String value = (global::System.String)global::Cortex.App.Theme.StudioLook.Label(param0)
;
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj7, value, null);
                }
            }

            private void CompleteUpdate(int phase)
            {
                var rePendingFunctionBindings = this.PendingFunctionBindings;
                this.PendingFunctionBindings = new System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
                foreach (InvokeFunctionDelegate functionBinding in rePendingFunctionBindings.Values)
                    functionBinding(phase);
            }

            private void Update_(global::Cortex.App.Pages.Home.StudioNeedsYouCard obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                    {
                        this.Update_Logo((global::Cortex.App.Shared.AppLogo)obj.Logo, phase);
                        this.Update_EyebrowTone((global::Cortex.App.Shared.Tone)obj.EyebrowTone, phase);
                        this.Update_Eyebrow((global::System.String)obj.Eyebrow, phase);
                        this.Update_Title((global::System.String)obj.Title, phase);
                        this.Update_Action((global::System.String)obj.Action, phase);
                        this.Update_Command((global::System.Windows.Input.ICommand)obj.Command, phase);
                    }
                }
                this.Update_Cortex_App_Pages_Home_HomeView_M_NeedsYouArt_2933275975(phase);
                this.Update_Cortex_App_Shared_Ink_M_ToneBrush_1079243809(phase);
                this.Update_Cortex_App_Theme_StudioLook_M_Label_3349797237(phase);
                this.CompleteUpdate(phase);
            }

            private void Update_Logo(global::Cortex.App.Shared.AppLogo obj, int phase)
            {
                if (obj != null)
                {
                    this.Update_Cortex_App_Pages_Home_HomeView_M_NeedsYouArt_2933275975(phase);
                }
            }

            private void Update_Cortex_App_Pages_Home_HomeView_M_NeedsYouArt_2933275975(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Home_HomeView_M_NeedsYouArt_2933275975"] = Invoke_Cortex_App_Pages_Home_HomeView_M_NeedsYouArt_2933275975;
                }
            }

            private void Update_EyebrowTone(global::Cortex.App.Shared.Tone obj, int phase)
            {
                this.Update_Cortex_App_Shared_Ink_M_ToneBrush_1079243809(phase);
            }

            private void Update_Cortex_App_Shared_Ink_M_ToneBrush_1079243809(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Shared_Ink_M_ToneBrush_1079243809"] = Invoke_Cortex_App_Shared_Ink_M_ToneBrush_1079243809;
                }
            }

            private void Update_Eyebrow(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    this.Update_Cortex_App_Theme_StudioLook_M_Label_3349797237(phase);
                }
            }

            private void Update_Cortex_App_Theme_StudioLook_M_Label_3349797237(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Theme_StudioLook_M_Label_3349797237"] = Invoke_Cortex_App_Theme_StudioLook_M_Label_3349797237;
                }
            }

            private void Update_Title(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj8, obj, null);
                }
            }

            private void Update_Action(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj9, obj, null);
                }
            }

            private void Update_Command(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj9, obj, null);
                }
            }
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class HomeView_obj5_BindingsTracking
            {
                System.WeakReference<HomeView_obj5_Bindings> weakRefToBindingObj; 

                public HomeView_obj5_BindingsTracking(HomeView_obj5_Bindings obj)
                {
                    weakRefToBindingObj = new System.WeakReference<HomeView_obj5_Bindings>(obj);
                }

                public HomeView_obj5_Bindings TryGetBindingObject()
                {
                    HomeView_obj5_Bindings bindingObject = null;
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
                }
            }
            private delegate void InvokeFunctionDelegate(int phase);
        };

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private class HomeView_obj11_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IHomeView_Bindings
        {
            private global::Cortex.App.Pages.Home.ImproveCard dataRoot;

            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = 0x40000000;

            private bool removedDataContextHandler = false;


            private global::System.WeakReference obj11;
            private global::Microsoft.UI.Xaml.Controls.Button obj12;
            private global::Microsoft.UI.Xaml.Controls.Button obj13;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj14;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj15;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj16;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj17;

            private System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();

            HomeView_obj11_BindingsTracking bindingsTracking;

            public HomeView_obj11_Bindings()
            {
                bindingsTracking = new HomeView_obj11_BindingsTracking(this);
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    default:
                    {
                    }
                    break;
                    case 11:
                        obj11 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                    break;
                    case 12:
                        obj12 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                    case 13:
                        obj13 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    break;
                    case 14:
                        obj14 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                    case 15:
                        obj15 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                    case 16:
                        obj16 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                    case 17:
                        obj17 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                Recycle();
            }

            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;

                    SetDataRoot(item);

                    // If getting phase 0, go ahead and remove
                    // the DataContextChanged event handler, we only
                    // had it there so that we could get the first
                    // DataContext for phase 0 binding, and it's
                    // slow to have it continue there, all the rest
                    // of the DataContext changes are handled through
                    // appropriate handlers.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element11 = obj11.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element11 != null)
                        {
                            element11.DataContextChanged -= DataContextChangedHandler;
                        }
                    }

                    initialized = true;
                }

                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.ImproveCard>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            // IHomeView_Bindings
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.ImproveCard>(newDataRoot);
                    return true;
                }
                return false;
            }

            private bool TryGet_Dismissible(out bool val)
            {
                global::Cortex.App.Pages.Home.ImproveCard data;
                if (TryGet_(out data) && data != null)
                {
                    val = (bool)data.Dismissible;
                    return true;
                }
                val = default(bool);
                return false;
            }

            private bool TryGet_(out global::Cortex.App.Pages.Home.ImproveCard val)
            {
                val = this.dataRoot;
                return true;
            }
            
            private void Invoke_Cortex_App_Shared_Show_M_IfNot_2196724770(int phase)
            {
                bool param0;
                if (!this.TryGet_Dismissible(out param0))
                    return;
                global::Microsoft.UI.Xaml.Visibility value = (global::Microsoft.UI.Xaml.Visibility)global::Cortex.App.Shared.Show.IfNot(param0)
;
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj15, value);
                }
            }
            
            private void Invoke_Cortex_App_Pages_Home_HomeView_M_TitleInset_2196724770(int phase)
            {
                bool param0;
                if (!this.TryGet_Dismissible(out param0))
                    return;
                global::Microsoft.UI.Xaml.Thickness value = (global::Microsoft.UI.Xaml.Thickness)global::Cortex.App.Pages.Home.HomeView.TitleInset(param0)
;
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Margin(this.obj16, value);
                }
            }

            private void CompleteUpdate(int phase)
            {
                var rePendingFunctionBindings = this.PendingFunctionBindings;
                this.PendingFunctionBindings = new System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
                foreach (InvokeFunctionDelegate functionBinding in rePendingFunctionBindings.Values)
                    functionBinding(phase);
            }

            private void Update_(global::Cortex.App.Pages.Home.ImproveCard obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                    {
                        this.Update_Subtitle((global::System.String)obj.Subtitle, phase);
                        this.Update_Title((global::System.String)obj.Title, phase);
                        this.Update_Dismissible((global::System.Boolean)obj.Dismissible, phase);
                        this.Update_Glyph((global::System.String)obj.Glyph, phase);
                    }
                }
                this.Update_Cortex_App_Shared_Glyphs_Close("\uE711", phase);
                this.Update_Cortex_App_Pages_Home_HomeText_Dismiss("Dismiss", phase);
                this.Update_Cortex_App_Shared_Glyphs_ChevronRight("\uE76C", phase);
                this.Update_Cortex_App_Shared_Show_M_IfNot_2196724770(phase);
                this.Update_Cortex_App_Pages_Home_HomeView_M_TitleInset_2196724770(phase);
                this.CompleteUpdate(phase);
            }

            private void Update_Subtitle(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(this.obj12, obj, null);
                }
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj17, obj, null);
                }
            }

            private void Update_Title(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj12, obj, null);
                }
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj16, obj, null);
                }
            }

            private void Update_Cortex_App_Shared_Glyphs_Close(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj13, obj, null);
                }
            }

            private void Update_Dismissible(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    this.Update_Dismissible_Cast_Dismissible_To_Visibility((global::Microsoft.UI.Xaml.Visibility)(obj ? global::Microsoft.UI.Xaml.Visibility.Visible: global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
                this.Update_Cortex_App_Shared_Show_M_IfNot_2196724770(phase);
                this.Update_Cortex_App_Pages_Home_HomeView_M_TitleInset_2196724770(phase);
            }

            private void Update_Dismissible_Cast_Dismissible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj13, obj);
                }
            }

            private void Update_Cortex_App_Pages_Home_HomeText_Dismiss(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(this.obj13, obj, null);
                }
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj13, obj, null);
                }
            }

            private void Update_Glyph(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj14, obj, null);
                }
            }

            private void Update_Cortex_App_Shared_Glyphs_ChevronRight(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj15, obj, null);
                }
            }

            private void Update_Cortex_App_Shared_Show_M_IfNot_2196724770(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Shared_Show_M_IfNot_2196724770"] = Invoke_Cortex_App_Shared_Show_M_IfNot_2196724770;
                }
            }

            private void Update_Cortex_App_Pages_Home_HomeView_M_TitleInset_2196724770(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Home_HomeView_M_TitleInset_2196724770"] = Invoke_Cortex_App_Pages_Home_HomeView_M_TitleInset_2196724770;
                }
            }
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class HomeView_obj11_BindingsTracking
            {
                System.WeakReference<HomeView_obj11_Bindings> weakRefToBindingObj; 

                public HomeView_obj11_BindingsTracking(HomeView_obj11_Bindings obj)
                {
                    weakRefToBindingObj = new System.WeakReference<HomeView_obj11_Bindings>(obj);
                }

                public HomeView_obj11_Bindings TryGetBindingObject()
                {
                    HomeView_obj11_Bindings bindingObject = null;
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
                }
            }
            private delegate void InvokeFunctionDelegate(int phase);
        };

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private partial class HomeView_obj19_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IHomeView_Bindings
        {
            private global::Cortex.App.Pages.Home.TodayNextRow dataRoot;

            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = 0x40000000;

            private bool removedDataContextHandler = false;


            private global::System.WeakReference obj19;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj20;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj21;

            public HomeView_obj19_Bindings()
            {
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    default:
                    {
                    }
                    break;
                    case 19:
                        obj19 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target));
                    break;
                    case 20:
                        obj20 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                    case 21:
                        obj21 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                Recycle();
            }

            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;

                    SetDataRoot(item);

                    // If getting phase 0, go ahead and remove
                    // the DataContextChanged event handler, we only
                    // had it there so that we could get the first
                    // DataContext for phase 0 binding, and it's
                    // slow to have it continue there, all the rest
                    // of the DataContext changes are handled through
                    // appropriate handlers.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.StackPanel element19 = obj19.Target as global::Microsoft.UI.Xaml.Controls.StackPanel;
                        if (element19 != null)
                        {
                            element19.DataContextChanged -= DataContextChangedHandler;
                        }
                    }

                    initialized = true;
                }

                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.TodayNextRow>(item), 1 << phase);
            }

            public void Recycle()
            {
            }

            // IHomeView_Bindings
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
        };
    }
}

#pragma warning disable 1591

namespace Cortex.App.Call
{
    public sealed partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class CallView_obj68_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            ICallView_Bindings
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class CallView_obj68_BindingsTracking
            {
                private global::System.WeakReference<global::Cortex.App.Call.CallView.CallView_obj68_Bindings> weakRefToBindingObj;

                public CallView_obj68_BindingsTracking(global::Cortex.App.Call.CallView.CallView_obj68_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<global::Cortex.App.Call.CallView.CallView_obj68_Bindings>(obj);
                }

                public global::Cortex.App.Call.CallView.CallView_obj68_Bindings TryGetBindingObject()
                {
                    global::Cortex.App.Call.CallView.CallView_obj68_Bindings bindingObject = null;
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
            private bool TryGet_Translation(out global::Cortex.Core.Sessions.Translate.TranslateLine val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::Cortex.Core.Sessions.Translate.TranslateLine)obj.Translation;
                    return true;
                }
                val = default(global::Cortex.Core.Sessions.Translate.TranslateLine);
                return false;
            }

            private bool TryGet_RunName(out global::System.String val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::System.String)obj.RunName;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }

            private bool TryGet_Stamp(out global::System.String val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::System.String)obj.Stamp;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }

            private void Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                global::System.Boolean __continuesRun;
                if(!TryGet_ContinuesRun(out __continuesRun))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Thickness __result = global::Cortex.App.Call.CallView.RunMargin(__continuesRun);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    if (obj68.Target is global::Microsoft.UI.Xaml.Controls.Grid target)
                    {
                        var branch = __result;

                        XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Margin(target, branch);
                    }
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_3423762541(int phase)
            {
                global::System.String __text;
                if(!TryGet_Text(out __text))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Shared.Show.IfText(__text);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj70, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_HeardShown_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Call.CallView.HeardShown(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj72, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::System.Double __result = global::Cortex.App.Call.CallView.HeardOpacity(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Opacity(obj73, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Call.CallView.TranslatedShown(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj74, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Call.CallView.TranslatedLanguageShown(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj75, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_743986940(int phase)
            {
                global::System.String __runName;
                if(!TryGet_RunName(out __runName))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Shared.Show.IfText(__runName);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj78, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                global::System.String __stamp;
                if(!TryGet_Stamp(out __stamp))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Shared.Show.IfText(__stamp);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj79, __result);
                    
                }
            }

            private delegate void InvokeFunctionDelegate(int phase);

            private void CompleteUpdate(int phase)
            {
                var pendingFunctionBindings = PendingFunctionBindings;
                PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var function in pendingFunctionBindings.Values)
                {
                    function(phase);
                }
            }
            private void Update_(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                if (obj is not null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_ContinuesRun(((global::Cortex.App.ViewModels.TranscriptEntry) obj).ContinuesRun, phase);
                        Update_ShowsRunHeader(((global::Cortex.App.ViewModels.TranscriptEntry) obj).ShowsRunHeader, phase);
                        Update_Text(((global::Cortex.App.ViewModels.TranscriptEntry) obj).Text, phase);
                        Update_Translation(((global::Cortex.App.ViewModels.TranscriptEntry) obj).Translation, phase);
                        Update_RunName(((global::Cortex.App.ViewModels.TranscriptEntry) obj).RunName, phase);
                        Update_Stamp(((global::Cortex.App.ViewModels.TranscriptEntry) obj).Stamp, phase);
                    }
                }
                else
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        UpdateFallback_Translation(phase);
                    }
                }
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
                Update_Cortex_App_Shared_Show_M_IfText_3423762541(phase);
                Update_Cortex_App_Call_CallView_M_HeardShown_1900053867(phase);
                Update_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(phase);
                Update_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(phase);
                Update_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(phase);
                Update_Cortex_App_Shared_Show_M_IfText_743986940(phase);
                Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);
                CompleteUpdate(phase);
            }
            private void Update_ContinuesRun(global::System.Boolean obj, int phase)
            {
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
            }
            private void Update_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_RunMargin_335857119"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119);
                }
            }
            private void Update_ShowsRunHeader(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_ShowsRunHeader_Cast_ShowsRunHeader_To_Visibility(((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
            }
            private void Update_ShowsRunHeader_Cast_ShowsRunHeader_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj69, obj);
                }
            }
            private void Update_Text(global::System.String obj, int phase)
            {
                if (obj is not null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_3423762541(phase);
                }
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Cortex_App_Call_CallCopyButton_Text(obj70, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(obj77, obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Show_M_IfText_3423762541(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_3423762541"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Shared_Show_M_IfText_3423762541);
                }
            }
            private void Update_Translation(global::Cortex.Core.Sessions.Translate.TranslateLine obj, int phase)
            {
                if (obj is not null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Translation_HeardLanguage(((global::Cortex.Core.Sessions.Translate.TranslateLine) obj).HeardLanguage, phase);
                        Update_Translation_TranslatedLanguage(((global::Cortex.Core.Sessions.Translate.TranslateLine) obj).TranslatedLanguage, phase);
                        Update_Translation_TranslatedText(((global::Cortex.Core.Sessions.Translate.TranslateLine) obj).TranslatedText, phase);
                    }
                }
                else
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        UpdateFallback_Translation_HeardLanguage(phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        UpdateFallback_Translation_TranslatedLanguage(phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        UpdateFallback_Translation_TranslatedText(phase);
                    }
                }
                if (obj is not null)
                {
                    Update_Cortex_App_Call_CallView_M_HeardShown_1900053867(phase);
                    Update_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(phase);
                    Update_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(phase);
                    Update_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(phase);
                }
                else
                {
                    UpdateFallback_Cortex_App_Call_CallView_M_HeardShown_1900053867(phase);
                    UpdateFallback_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(phase);
                    UpdateFallback_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(phase);
                    UpdateFallback_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(phase);
                }
            }
            private void Update_Translation_HeardLanguage(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj72, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_HeardShown_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_HeardShown_1900053867"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_HeardShown_1900053867);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_HeardOpacity_1900053867"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_HeardOpacity_1900053867);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_TranslatedShown_1900053867"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_TranslatedShown_1900053867);
                }
            }
            private void Update_Translation_TranslatedLanguage(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj75, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867);
                }
            }
            private void Update_Translation_TranslatedText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(obj76, obj, null);
                }
            }
            private void Update_RunName(global::System.String obj, int phase)
            {
                if (obj is not null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_743986940(phase);
                }
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj78, obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Show_M_IfText_743986940(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_743986940"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Shared_Show_M_IfText_743986940);
                }
            }
            private void Update_Stamp(global::System.String obj, int phase)
            {
                if (obj is not null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);
                }
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj79, obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_3356150867"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Shared_Show_M_IfText_3356150867);
                }
            }
            private void UpdateFallback_Translation(int phase)
            {
                UpdateFallback_Translation_HeardLanguage(phase);
                UpdateFallback_Translation_TranslatedLanguage(phase);
                UpdateFallback_Translation_TranslatedText(phase);
                UpdateFallback_Cortex_App_Call_CallView_M_HeardShown_1900053867(phase);
                UpdateFallback_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(phase);
                UpdateFallback_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(phase);
                UpdateFallback_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(phase);
            }
            private void UpdateFallback_Translation_HeardLanguage(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj72, "", null);
                }
            }
            private void UpdateFallback_Cortex_App_Call_CallView_M_HeardShown_1900053867(int phase)
            {
            }
            private void UpdateFallback_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(int phase)
            {
            }
            private void UpdateFallback_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(int phase)
            {
            }
            private void UpdateFallback_Translation_TranslatedLanguage(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj75, "", null);
                }
            }
            private void UpdateFallback_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(int phase)
            {
            }
            private void UpdateFallback_Translation_TranslatedText(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(obj76, "", null);
                }
            }
        };
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        private partial class CallView_obj81_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, ICallView_Bindings
        {
            private global::Cortex.App.ViewModels.TranscriptEntry dataRoot;
            private bool initialized = false;

            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference<global::Microsoft.UI.Xaml.Controls.Grid> obj81;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj82;
            private global::Cortex.App.Call.CallCopyButton obj84;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj85;
            private global::Microsoft.UI.Xaml.Controls.RichTextBlock obj86;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj87;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj88;
            private global::Microsoft.UI.Xaml.Documents.Run obj89;
            private global::Microsoft.UI.Xaml.Documents.Run obj90;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj91;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj92;

            private CallView_obj81_BindingsTracking bindingsTracking;

            System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings =
                new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
            public CallView_obj81_Bindings()
            {
                bindingsTracking = new CallView_obj81_BindingsTracking(this);
            }

            public void Connect(int connectionId, global::System.Object target)
            {
                switch(connectionId)
                {
                    default:
                        break;
                    case 81:
                        obj81 = new global::System.WeakReference<global::Microsoft.UI.Xaml.Controls.Grid>(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 82:
                        obj82 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 83:
                        break;
                    case 84:
                        obj84 = global::WinRT.CastExtensions.As<global::Cortex.App.Call.CallCopyButton>(target);
                        break;
                    case 85:
                        obj85 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 86:
                        obj86 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.RichTextBlock>(target);
                        break;
                    case 87:
                        obj87 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 88:
                        obj88 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 89:
                        obj89 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        break;
                    case 90:
                        obj90 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        break;
                    case 91:
                        obj91 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 92:
                        obj92 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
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

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int __nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out __nextPhase);
                return __nextPhase;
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

                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        if(obj81.TryGetTarget(out var element) && element != null)
                        {
                            element.DataContextChanged -= DataContextChangedHandler;
                        }
                    }

                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(item), (1 << phase));
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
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
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.ViewModels.TranscriptEntry>(newDataRoot);
                    return true;
                }
                return false;
            }
            private bool TryGet_ContinuesRun(out global::System.Boolean val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::System.Boolean)obj.ContinuesRun;
                    return true;
                }
                val = default(global::System.Boolean);
                return false;
            }
            private void Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                global::System.Boolean __continuesRun;
                if(!TryGet_ContinuesRun(out __continuesRun))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Thickness __result = global::Cortex.App.Call.CallView.RunMargin(__continuesRun);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    if (obj81.TryGetTarget(out var target) && target != null)
                    {
                        var branch = __result;

                        XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Margin(target, branch);
                    }
                }
            }

            private bool TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry val)
            {
                val = dataRoot;
                return true;
            }
            private bool TryGet_Translation(out global::Cortex.Core.Sessions.Translate.TranslateLine val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::Cortex.Core.Sessions.Translate.TranslateLine)obj.Translation;
                    return true;
                }
                val = default(global::Cortex.Core.Sessions.Translate.TranslateLine);
                return false;
            }

            private bool TryGet_RunName(out global::System.String val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::System.String)obj.RunName;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }

            private bool TryGet_Stamp(out global::System.String val)
            {
                if(TryGet_(out global::Cortex.App.ViewModels.TranscriptEntry obj) && obj != null)
                {
                    val = (global::System.String)obj.Stamp;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }

            private void Invoke_Cortex_App_Call_CallView_M_HeardShown_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Call.CallView.HeardShown(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj85, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::System.Double __result = global::Cortex.App.Call.CallView.HeardOpacity(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Opacity(obj86, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Call.CallView.TranslatedShown(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj87, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(int phase)
            {
                global::Cortex.Core.Sessions.Translate.TranslateLine __translation;
                if(!TryGet_Translation(out __translation))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Call.CallView.TranslatedLanguageShown(__translation);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj88, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_743986940(int phase)
            {
                global::System.String __runName;
                if(!TryGet_RunName(out __runName))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Shared.Show.IfText(__runName);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj91, __result);
                    
                }
            }

            private void Invoke_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                global::System.String __stamp;
                if(!TryGet_Stamp(out __stamp))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __result = global::Cortex.App.Shared.Show.IfText(__stamp);

                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj92, __result);
                    
                }
            }

            private void CompleteUpdate(int phase)
            {
                var pendingFunctionBindings = PendingFunctionBindings;
                PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var function in pendingFunctionBindings.Values)
                {
                    function(phase);
                }
            }
        }
    };
}

#pragma warning restore 1591

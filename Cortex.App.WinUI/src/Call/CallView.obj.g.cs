#pragma warning disable 1591    

namespace Cortex.App.Call
{
    partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class CallView_obj81_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            private void Update_(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_ContinuesRun(obj.ContinuesRun, phase);
                        Update_ShowsRunHeader(obj.ShowsRunHeader, phase);
                        Update_Text(obj.Text, phase);
                        Update_Translation(obj.Translation, phase);
                        Update_RunName(obj.RunName, phase);
                        Update_Stamp(obj.Stamp, phase);
                    }
                } else {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        UpdateFallback_Translation(phase);
                    }
                }
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
                Update_Cortex_App_Call_CallView_M_HeardShown_1900053867(phase);
                Update_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(phase);
                Update_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(phase);
                Update_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(phase);
                Update_Cortex_App_Shared_Show_M_IfText_743986940(phase);
                Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);
                CompleteUpdate(phase);
            }
            
            private void Update_ContinuesRun(bool obj, int phase)
            {
                Update_Cortex_App_Call_CallView_M_RunMargin_335857119(phase);
            }
            private void Update_Cortex_App_Call_CallView_M_RunMargin_335857119(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_RunMargin_335857119"] = Invoke_Cortex_App_Call_CallView_M_RunMargin_335857119;
                }
            }
            private void Update_ShowsRunHeader(bool obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_ShowsRunHeader_Cast_ShowsRunHeader_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            
            private void Update_ShowsRunHeader_Cast_ShowsRunHeader_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj82, obj);
                }
            }
            private void Update_Text(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallCopyButton_Text(obj84, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(obj90, (string) obj, null);
                }
            }
            
            private void Update_Translation(global::Cortex.Core.Sessions.Translate.TranslateLine obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Translation_HeardLanguage(obj.HeardLanguage, phase);
                        Update_Translation_TranslatedLanguage(obj.TranslatedLanguage, phase);
                        Update_Translation_TranslatedText(obj.TranslatedText, phase);
                    }
                } else {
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
                if (obj != null)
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
            
            private void Update_Translation_HeardLanguage(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj85, (string) obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_HeardShown_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_HeardShown_1900053867"] = Invoke_Cortex_App_Call_CallView_M_HeardShown_1900053867;
                }
            }
            private void Update_Cortex_App_Call_CallView_M_HeardOpacity_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_HeardOpacity_1900053867"] = Invoke_Cortex_App_Call_CallView_M_HeardOpacity_1900053867;
                }
            }
            private void Update_Cortex_App_Call_CallView_M_TranslatedShown_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_TranslatedShown_1900053867"] = Invoke_Cortex_App_Call_CallView_M_TranslatedShown_1900053867;
                }
            }
            private void Update_Translation_TranslatedLanguage(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj88, (string) obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867"] = Invoke_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867;
                }
            }
            private void Update_Translation_TranslatedText(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(obj89, (string) obj, null);
                }
            }
            private void Update_RunName(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_743986940(phase);
                }
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj91, (string) obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Show_M_IfText_743986940(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_743986940"] = Invoke_Cortex_App_Shared_Show_M_IfText_743986940;
                }
            }
            private void Update_Stamp(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Shared_Show_M_IfText_3356150867(phase);
                }
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj92, (string) obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Show_M_IfText_3356150867(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Show_M_IfText_3356150867"] = Invoke_Cortex_App_Shared_Show_M_IfText_3356150867;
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
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj85, "", null);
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
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj88, "", null);
                }
            }
            private void UpdateFallback_Cortex_App_Call_CallView_M_TranslatedLanguageShown_1900053867(int phase)
            {
            }
            private void UpdateFallback_Translation_TranslatedText(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(obj89, "", null);
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class CallView_obj81_BindingsTracking
            {
                private global::System.WeakReference<CallView_obj81_Bindings> weakRefToBindingObj; 

                public CallView_obj81_BindingsTracking(CallView_obj81_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<CallView_obj81_Bindings>(obj);
                }

                public CallView_obj81_Bindings TryGetBindingObject()
                {
                    CallView_obj81_Bindings bindingObject = null;
                    if(weakRefToBindingObj != null)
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
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private class CallView_obj165_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            private global::Cortex.App.ViewModels.InFlightLine dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;
            
            private global::System.WeakReference obj165;

            private CallView_obj165_BindingsTracking bindingsTracking;

            public CallView_obj165_Bindings()
            { 
                bindingsTracking = new CallView_obj165_BindingsTracking(this);
            }
            public void Connect(int connectionId, object target)
            {
                if (connectionId == 165)
                {
                     this.obj165 = new global::System.WeakReference(target as global::Microsoft.UI.Xaml.Controls.ContentControl);
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null; 
            }
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }
            public bool ProcessBinding(uint phase)
            {
                return false;
            }
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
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
                    if(!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        var element = this.obj165.Target as global::Microsoft.UI.Xaml.Controls.ContentControl;
                        if (element != null)
                        {
                            element.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_((global::Cortex.App.ViewModels.InFlightLine) item, 1 << (int)phase);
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
                this.Update_(this.dataRoot, NOT_PHASED);
                initialized = true;
            }
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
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
                    this.dataRoot = (global::Cortex.App.ViewModels.InFlightLine) newDataRoot;
                    return true;
                }
                return false;
            }
            // Update methods for each path node used in binding steps.
            private void Update_(global::Cortex.App.ViewModels.InFlightLine obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Entry(obj.Entry, phase);
                    }
                }
            }
            
            private void Update_Entry(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0)))!=0)
                {
                    if (obj165.Target as global::Microsoft.UI.Xaml.Controls.ContentControl != null)
                    {
                        global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj165.Target as global::Microsoft.UI.Xaml.Controls.ContentControl, obj, null);
                    }
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class CallView_obj165_BindingsTracking
            {
                private global::System.WeakReference<CallView_obj165_Bindings> weakRefToBindingObj; 

                public CallView_obj165_BindingsTracking(CallView_obj165_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<CallView_obj165_Bindings>(obj);
                }

                public CallView_obj165_Bindings TryGetBindingObject()
                {
                    CallView_obj165_Bindings bindingObject = null;
                    if(weakRefToBindingObj != null)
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
                    UpdateChildListeners_(null);
                }

                public void PropertyChanged_(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    CallView_obj165_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Cortex.App.ViewModels.InFlightLine typedSender = sender as global::Cortex.App.ViewModels.InFlightLine;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                bindings.Update_Entry(typedSender.Entry, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propName)
                            {
                                case "Entry": 
                                    if (typedSender != null)
                                    {
                                        bindings.Update_Entry(typedSender.Entry, DATA_CHANGED);
                                    }
                                break;
                            }
                        }
                    }
                }
                public void UpdateChildListeners_(global::Cortex.App.ViewModels.InFlightLine obj)
                {
                    CallView_obj165_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        if (bindings.dataRoot != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)bindings.dataRoot).PropertyChanged -= PropertyChanged_;
                        }
                        if (obj != null)
                        {
                            bindings.dataRoot = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_;
                        }
                    }
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.Markup.IComponentConnector")]
        private partial class CallView_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            private global::Cortex.App.Call.CallView dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private global::Microsoft.UI.Xaml.Controls.Button obj99;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj100;
            private global::Cortex.App.Call.CallToggleButton obj101;
            private global::Cortex.App.Call.CallToggleButton obj102;
            private global::Cortex.App.Call.CallToggleButton obj103;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj104;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj105;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj106;
            private global::Cortex.App.Call.CallCopyButton obj109;
            private global::Microsoft.UI.Xaml.Controls.Grid obj114;
            private global::Microsoft.UI.Xaml.Controls.Button obj115;
            private global::Microsoft.UI.Xaml.Controls.Button obj116;
            private global::Microsoft.UI.Xaml.Controls.Button obj117;
            private global::Microsoft.UI.Xaml.Controls.Button obj118;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj119;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj120;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj121;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj123;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj124;
            private global::Cortex.App.Call.CallColumn obj125;
            private global::Microsoft.UI.Xaml.Controls.ContentControl obj126;
            private global::Cortex.App.Call.Coding.CodingSessionPanelView obj127;
            private global::Cortex.App.Call.CallStatusBars obj128;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj129;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj131;
            private global::Microsoft.UI.Xaml.Controls.Button obj132;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj133;
            private global::Microsoft.UI.Xaml.Controls.Button obj134;
            private global::Microsoft.UI.Xaml.Controls.Button obj135;
            private global::Microsoft.UI.Xaml.Documents.Run obj136;
            private global::Microsoft.UI.Xaml.Documents.Run obj137;
            private global::Microsoft.UI.Xaml.Documents.Hyperlink obj138;
            private global::Microsoft.UI.Xaml.Documents.Run obj139;
            private global::Microsoft.UI.Xaml.Documents.Hyperlink obj140;
            private global::Microsoft.UI.Xaml.Documents.Run obj141;
            private global::Microsoft.UI.Xaml.Documents.Hyperlink obj142;
            private global::Microsoft.UI.Xaml.Documents.Run obj143;
            private global::Microsoft.UI.Xaml.Documents.Hyperlink obj144;
            private global::Microsoft.UI.Xaml.Documents.Run obj145;
            private global::Microsoft.UI.Xaml.Documents.Hyperlink obj146;
            private global::Microsoft.UI.Xaml.Documents.Run obj147;
            private global::Microsoft.UI.Xaml.Documents.Run obj148;
            private global::Microsoft.UI.Xaml.Documents.Run obj149;
            private global::Microsoft.UI.Xaml.Documents.Run obj150;
            private global::Microsoft.UI.Xaml.Documents.Run obj151;
            private global::Microsoft.UI.Xaml.Controls.Button obj154;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj155;
            private global::Cortex.App.Call.Coding.CodingGuideView obj157;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj158;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj159;
            private global::Microsoft.UI.Xaml.Controls.ContentControl obj160;
            private global::Microsoft.UI.Xaml.Controls.Grid obj161;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj162;
            private global::Microsoft.UI.Xaml.Controls.Button obj163;
            private global::Microsoft.UI.Xaml.Controls.ScrollViewer obj166;
            private global::Cortex.App.Call.TranslateCaptionsPanel obj168;
            private global::Microsoft.UI.Xaml.Controls.ContentControl obj169;
            private global::Microsoft.UI.Xaml.Controls.Button obj170;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj171;
            private global::Microsoft.UI.Xaml.Controls.Border obj173;
            private global::Microsoft.UI.Xaml.Controls.Border obj174;
            private global::Microsoft.UI.Xaml.Controls.Border obj175;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj176;
            private global::Microsoft.UI.Xaml.Controls.Border obj177;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj178;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj179;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj180;
            private global::Microsoft.UI.Xaml.Shapes.Ellipse obj181;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj182;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj183;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj184;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj185;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj186;
            private global::Microsoft.UI.Xaml.Shapes.Ellipse obj187;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj188;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj189;
            private global::Microsoft.UI.Xaml.Controls.Button obj190;
            private global::Microsoft.UI.Xaml.Controls.Border obj191;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj192;
            private global::Microsoft.UI.Xaml.Controls.Button obj193;
            private global::Microsoft.UI.Xaml.Controls.Button obj194;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj195;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj196;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj197;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj198;
            private global::Microsoft.UI.Xaml.Controls.Button obj199;
            private global::Microsoft.UI.Xaml.Controls.Button obj200;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj201;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj202;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj203;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj204;
            private global::Microsoft.UI.Xaml.Controls.Button obj205;
            private global::Microsoft.UI.Xaml.Controls.Button obj206;
            private global::Cortex.App.Call.TranslatePickerPanel obj208;
            private global::Microsoft.UI.Xaml.Controls.Button obj209;
            private global::Microsoft.UI.Xaml.Controls.Button obj210;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj211;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj212;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj213;
            private global::Microsoft.UI.Xaml.Controls.Button obj214;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj215;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj216;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj217;
            private global::Cortex.App.Modes.ModesPickerPanel obj218;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj219;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj220;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj221;
            private global::Cortex.App.Theme.RebrandOrb obj222;
            
            private CallView_obj1_BindingsTracking bindingsTracking;
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            public CallView_obj1_Bindings()
            { 
                bindingsTracking = new CallView_obj1_BindingsTracking(this);
            }
        }
    }
}

#pragma warning restore 1591

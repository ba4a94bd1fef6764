#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Cortex.App.Call
{
    /// <summary>
    /// CallView
    /// </summary>
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IUIElementOverrides")]
    public sealed partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class CallView_obj1_Bindings : 
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            global::Cortex.App.Call.CallView.ICallView_Bindings
        {
            private void Update_ViewModel_IsComposing(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_IsComposing_Cast_IsComposing_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
                this.Update_Cortex_App_Call_CallView_M_KeyboardGlyph_762219536(phase);
            }
            private void Update_ViewModel_IsComposing_Cast_IsComposing_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj114, obj);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj118, obj);
                }
            }
            private void Update_ViewModel_PhotoAvailable(bool obj, int phase)
            {
                this.Update_Cortex_App_Call_CallView_M_PhotoTip_1558369134(phase);
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled((global::Microsoft.UI.Xaml.Controls.Button)this.obj115, obj);
                }
            }
            private void Update_ViewModel_ShowsPhotoButton(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_ShowsPhotoButton_Cast_ShowsPhotoButton_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_ShowsPhotoButton_Cast_ShowsPhotoButton_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.Button)this.obj115, obj);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_PhotoTip_1558369134(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_PhotoTip_1558369134"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Call_CallView_M_PhotoTip_1558369134);
                }
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_PhotoTip_1558369134"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Call_CallView_M_PhotoTip_1558369134);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_AddPhoto(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj115, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_ShareScreenUnavailable(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip((global::Microsoft.UI.Xaml.DependencyObject)this.obj116, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText((global::Microsoft.UI.Xaml.DependencyObject)this.obj116, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_ShareScreen(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj116, obj, null);
                }
            }
            private void Update_ViewModel_ToggleComposeCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.obj117, obj, null);
                }
            }
            private void Update_ViewModel_ShowsTyping(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_ShowsTyping_Cast_ShowsTyping_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_ShowsTyping_Cast_ShowsTyping_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.Button)this.obj117, obj);
                }
            }
            private void Update_ViewModel_KeyboardToggleLabel(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip((global::Microsoft.UI.Xaml.DependencyObject)this.obj117, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.DependencyObject)this.obj117, obj, null);
                }
            }
            private void Update_ViewModel_SendCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.obj118, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_SendMessage(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip((global::Microsoft.UI.Xaml.DependencyObject)this.obj118, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj118, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_KeyboardGlyph_762219536(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_KeyboardGlyph_762219536"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Call_CallView_M_KeyboardGlyph_762219536);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_ComposerPlaceholder(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((global::Microsoft.UI.Xaml.Controls.TextBlock)this.obj120, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.TextBox)this.obj121, obj, null);
                }
            }
            private void Update_ViewModel_Draft(string obj, int phase)
            {
                if (obj != null)
                {
                    this.Update_Cortex_App_Shared_Show_M_IfEmpty_3121673796(phase);
                }
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text((global::Microsoft.UI.Xaml.Controls.TextBox)this.obj121, obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Show_M_IfEmpty_3121673796(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Shared_Show_M_IfEmpty_3121673796"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Shared_Show_M_IfEmpty_3121673796);
                }
            }
            private void Update_ViewModel_LocalApprovals(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Call.McpApproval.McpActionApprovalCardViewModel> obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource((global::Microsoft.UI.Xaml.Controls.ItemsControl)this.obj123, obj, null);
                }
            }
            private void Update_ViewModel_HasLocalApprovals(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasLocalApprovals_Cast_HasLocalApprovals_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasLocalApprovals_Cast_HasLocalApprovals_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.ItemsControl)this.obj123, obj);
                }
            }
            private void Update_ViewModel_McpApprovals(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Call.McpApproval.McpActionApprovalCardViewModel> obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource((global::Microsoft.UI.Xaml.Controls.ItemsControl)this.obj124, obj, null);
                }
            }
            private void Update_ViewModel_HasMcpApprovals(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasMcpApprovals_Cast_HasMcpApprovals_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasMcpApprovals_Cast_HasMcpApprovals_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.ItemsControl)this.obj124, obj);
                }
            }
            private void Update_ViewModel_HasCodingPanel(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasCodingPanel_Cast_HasCodingPanel_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasCodingPanel_Cast_HasCodingPanel_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj125, obj);
                }
            }
            private void Update_ViewModel_PinnedEntry(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.ContentControl)this.obj126, obj, null);
                }
            }
            private void Update_ViewModel_HasPinned(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasPinned_Cast_HasPinned_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasPinned_Cast_HasPinned_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.ContentControl)this.obj126, obj);
                }
            }
            private void Update_ViewModel_CodingPanel(global::Cortex.App.Call.Coding.CodingSessionPanelViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_CodingPanel(obj);
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_Coding_CodingSessionPanelView_Panel((global::Cortex.App.Call.Coding.CodingSessionPanelView)this.obj127, obj, null);
                }
            }
            private void Update_ViewModel_StatusIsLive(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallStatusBars_IsLive((global::Cortex.App.Call.CallStatusBars)this.obj128, obj);
                }
            }
            private void Update_ViewModel_StatusIsError(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_StatusIsError_Cast_StatusIsError_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
                this.Update_Cortex_App_Shared_Show_M_IfNot_270420951(phase);
            }
            private void Update_Cortex_App_Shared_Show_M_IfNot_270420951(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Shared_Show_M_IfNot_270420951"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Shared_Show_M_IfNot_270420951);
                }
            }
            private void Update_ViewModel_StatusIsError_Cast_StatusIsError_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj129, obj);
                }
            }
            private void Update_ViewModel_StatusLine(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.TextBlock)this.obj131, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj136, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_StopPlayback(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.Button)this.obj132, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj132, obj, null);
                }
            }
            private void Update_ViewModel_StopClipCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.obj132, obj, null);
                }
            }
            private void Update_ViewModel_StatusLineState(global::Cortex.App.ViewModels.CallLineState obj, int phase)
            {
                this.Update_Cortex_App_Call_CallView_M_IfPlaying_2596648246(phase);
            }
            private void Update_Cortex_App_Call_CallView_M_IfPlaying_2596648246(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_IfPlaying_2596648246"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Call_CallView_M_IfPlaying_2596648246);
                }
            }
            private void Update_ViewModel_OffersOfflineConfirm(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_OffersOfflineConfirm_Cast_OffersOfflineConfirm_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_OffersOfflineConfirm_Cast_OffersOfflineConfirm_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.StackPanel)this.obj133, obj);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_OfflineConfirm(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.Button)this.obj134, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj134, obj, null);
                }
            }
            private void Update_ViewModel_OfflineConfirmCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.obj134, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_OfflineCancel(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.Button)this.obj135, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj135, obj, null);
                }
            }
            private void Update_ViewModel_OfflineCancelCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.obj135, obj, null);
                }
            }
            private void Update_ViewModel_WorkOfflineGap(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj137, obj, null);
                }
            }
            private void Update_ViewModel_OffersWorkOffline(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Hyperlink_IsTabStop((global::Microsoft.UI.Xaml.Documents.Hyperlink)this.obj138, obj);
                }
            }
            private void Update_ViewModel_RetryGap(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj139, obj, null);
                }
            }
            private void Update_ViewModel_OffersRetry(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Hyperlink_IsTabStop((global::Microsoft.UI.Xaml.Documents.Hyperlink)this.obj140, obj);
                }
            }
            private void Update_ViewModel_ModelDownloadGap(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj141, obj, null);
                }
            }
            private void Update_ViewModel_OffersModelDownload(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Hyperlink_IsTabStop((global::Microsoft.UI.Xaml.Documents.Hyperlink)this.obj142, obj);
                }
            }
            private void Update_ViewModel_SpeechServerRestartGap(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj143, obj, null);
                }
            }
            private void Update_ViewModel_OffersSpeechServerRestart(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Hyperlink_IsTabStop((global::Microsoft.UI.Xaml.Documents.Hyperlink)this.obj144, obj);
                }
            }
            private void Update_ViewModel_VoiceRuntimeGap(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj145, obj, null);
                }
            }
            private void Update_ViewModel_OffersVoiceRuntime(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Hyperlink_IsTabStop((global::Microsoft.UI.Xaml.Documents.Hyperlink)this.obj146, obj);
                }
            }
            private void Update_ViewModel_VoiceRuntimeLinkText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj147, obj, null);
                }
            }
            private void Update_ViewModel_SpeechServerRestartLinkText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj148, obj, null);
                }
            }
            private void Update_ViewModel_ModelDownloadLinkText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj149, obj, null);
                }
            }
            private void Update_ViewModel_RetryLinkText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj150, obj, null);
                }
            }
            private void Update_ViewModel_WorkOfflineLinkText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text((global::Microsoft.UI.Xaml.Documents.Run)this.obj151, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_CatchUp(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Button)this.obj154, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((global::Microsoft.UI.Xaml.Controls.TextBlock)this.obj155, obj, null);
                }
            }
            private void Update_ViewModel_CodingGuide(global::Cortex.App.Call.Coding.CodingGuide obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_Coding_CodingGuideView_Guide((global::Cortex.App.Call.Coding.CodingGuideView)this.obj157, obj, null);
                }
            }
            private void Update_ViewModel_ShowsCodingGuide(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_ShowsCodingGuide_Cast_ShowsCodingGuide_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_ShowsCodingGuide_Cast_ShowsCodingGuide_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Cortex.App.Call.Coding.CodingGuideView)this.obj157, obj);
                }
            }
            private void Update_ViewModel_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.ViewModels.TranscriptEntry> obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource((global::Microsoft.UI.Xaml.Controls.ItemsControl)this.obj158, obj, null);
                }
            }
            private void Update_ViewModel_InterimLines(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.ViewModels.InFlightLine> obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource((global::Microsoft.UI.Xaml.Controls.ItemsControl)this.obj159, obj, null);
                }
            }
            private void Update_ViewModel_StreamingEntry(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.ContentControl)this.obj160, obj, null);
                }
            }
            private void Update_ViewModel_HasStreamingAgentText(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasStreamingAgentText_Cast_HasStreamingAgentText_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasStreamingAgentText_Cast_HasStreamingAgentText_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.ContentControl)this.obj160, obj);
                }
            }
            private void Update_ViewModel_HasNotice(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasNotice_Cast_HasNotice_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasNotice_Cast_HasNotice_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj161, obj);
                }
            }
            private void Update_ViewModel_Notice(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((global::Microsoft.UI.Xaml.Controls.TextBlock)this.obj162, obj, null);
                }
            }
            private void Update_Cortex_App_Shared_Audio_AudioDeviceText_SwitchMic(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.Button)this.obj163, obj, null);
                }
            }
            private void Update_ViewModel_ShowsSwitchMic(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_ShowsSwitchMic_Cast_ShowsSwitchMic_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_ShowsSwitchMic_Cast_ShowsSwitchMic_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility((global::Microsoft.UI.Xaml.Controls.Button)this.obj163, obj);
                }
            }
            private void Update_ViewModel_HasNotesEntry(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_HasNotesEntry_Cast_HasNotesEntry_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_HasNotesEntry_Cast_HasNotesEntry_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj166, obj);
                }
            }
            private void Update_ViewModel_TranslationCaptionsShown(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_TranslationCaptionsShown_Cast_TranslationCaptionsShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
            private void Update_ViewModel_TranslationCaptionsShown_Cast_TranslationCaptionsShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj168, obj);
                }
            }
            private void Update_ViewModel_NotesEntry(global::Cortex.App.ViewModels.TranscriptEntry obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((global::Microsoft.UI.Xaml.Controls.ContentControl)this.obj169, obj, null);
                }
            }
            private void Update_ViewModel_InterruptCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.obj170, obj, null);
                }
            }
            private void Update_ViewModel_CanInterrupt(bool obj, int phase)
            {
                this.Update_Cortex_App_Call_CallView_M_OrbAccessibility_2088322524(phase);
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_IsHitTestVisible((global::Microsoft.UI.Xaml.Controls.Button)this.obj170, obj);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_IsTabStop((global::Microsoft.UI.Xaml.Controls.Button)this.obj170, obj);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_OrbAccessibility_2088322524(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Call_CallView_M_OrbAccessibility_2088322524"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Call_CallView_M_OrbAccessibility_2088322524);
                }
            }
            private void Update_ViewModel_Title(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj171, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((global::Microsoft.UI.Xaml.Controls.TextBlock)this.obj220, obj, null);
                }
            }
            private void Update_ViewModel_IdentityHelpText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(this.obj171, obj, null);
                }
            }
            private void Update_ViewModel_TalkPillShown(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    {
                        this.Update_ViewModel_TalkPillShown_Cast_TalkPillShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
            }
        }
    }
}

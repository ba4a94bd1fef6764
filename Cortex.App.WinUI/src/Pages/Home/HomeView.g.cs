#pragma warning disable 1591

namespace Cortex.App.Pages.Home
{
    /// <summary>
    /// HomeView
    /// </summary>
    [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IUIElementOverrides")]
    public sealed partial class HomeView : 
        global::Microsoft.UI.Xaml.Controls.UserControl, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.Markup.IComponentConnector")]
        private partial class HomeView_obj1_Bindings  : global::Microsoft.UI.Xaml.Markup.IComponentConnector, IHomeView_Bindings
        {
            private global::Microsoft.UI.Xaml.Controls.Border obj73;
            private global::Microsoft.UI.Xaml.Controls.Border obj74;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj76;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj77;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj113;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj114;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj120;
            private global::Microsoft.UI.Xaml.Controls.Button obj121;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj123;
            private global::Microsoft.UI.Xaml.Controls.Button obj124;
            private global::Microsoft.UI.Xaml.Controls.Button obj125;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj144;
            private global::Microsoft.UI.Xaml.Controls.Grid obj145;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj146;
            private global::Microsoft.UI.Xaml.Controls.Button obj147;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj148;
            private global::Microsoft.UI.Xaml.Controls.Button obj149;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj150;
            private global::Microsoft.UI.Xaml.Controls.Button obj151;
            private global::Microsoft.UI.Xaml.Controls.Button obj152;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj153;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj154;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj155;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj156;
            private void Update_ViewModel_Today_Next_HasRows_Cast_HasRows_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj144, obj);
                }
            }
            private void Update_ViewModel_Today_Next_ShowsLine(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_Next_ShowsLine_Cast_ShowsLine_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_Next_ShowsLine_Cast_ShowsLine_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj145, obj);
                }
            }
            private void Update_ViewModel_Today_Next_Line(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj146, obj, null);
                }
            }
            private void Update_ViewModel_Today_Next_ActionLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj147, obj, null);
                }
            }
            private void Update_ViewModel_Today_Next_ActionCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj147, obj, null);
                }
            }
            private void Update_ViewModel_Today_Next_ShowsAction(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_Next_ShowsAction_Cast_ShowsAction_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_Next_ShowsAction_Cast_ShowsAction_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj147, obj);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_Line(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj148, obj, null);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_ActionLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj149, obj, null);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_ActionCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj149, obj, null);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_ShowsAction(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_NeedsYou_ShowsAction_Cast_ShowsAction_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_ShowsAction_Cast_ShowsAction_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj149, obj);
                }
            }
            private void Update_ViewModel_Today_StatusLine(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj150, obj, null);
                }
            }
            private void Update_Cortex_App_Pages_Home_TodayText_Retry(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj151, obj, null);
                }
            }
            private void Update_ViewModel_Today_RetryCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj151, obj, null);
                }
            }
            private void Update_ViewModel_Today_ShowsRetry(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_ShowsRetry_Cast_ShowsRetry_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_ShowsRetry_Cast_ShowsRetry_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj151, obj);
                }
            }
            private void Update_Cortex_App_Pages_Home_TodayText_View(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj152, obj, null);
                }
            }
            private void Update_ViewModel_OpenBriefingCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj152, obj, null);
                }
            }
            private void Update_Cortex_App_Pages_Home_TodayText_Briefing(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj153, obj, null);
                }
            }
            private void Update_ViewModel_Today_BriefingDetail(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj154, obj, null);
                }
            }
            private void Update_Cortex_App_Pages_Home_TodayText_New(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj155, obj, null);
                }
            }
            private void Update_ViewModel_Today_BriefingIsNew(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_BriefingIsNew_Cast_BriefingIsNew_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_BriefingIsNew_Cast_BriefingIsNew_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj155, obj);
                }
            }
            private void Update_Cortex_App_Shared_Glyphs_Bolt(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj156, obj, null);
                }
            }
            private void UpdateFallback_ViewModel(int phase)
            {
                UpdateFallback_ViewModel_MeetingUploadPrompt(phase);
                UpdateFallback_ViewModel_OfflineNudge(phase);
                UpdateFallback_ViewModel_StudioSections(phase);
            }
            private void UpdateFallback_ViewModel_MeetingUploadPrompt(int phase)
            {
                UpdateFallback_ViewModel_MeetingUploadPrompt_IsVisible(phase);
                UpdateFallback_ViewModel_MeetingUploadPrompt_Text(phase);
                UpdateFallback_ViewModel_MeetingUploadPrompt_KeepLabel(phase);
                UpdateFallback_ViewModel_MeetingUploadPrompt_UploadLabel(phase);
            }
            private void UpdateFallback_ViewModel_MeetingUploadPrompt_IsVisible(int phase)
            {
                UpdateFallback_ViewModel_MeetingUploadPrompt_IsVisible_Cast_IsVisible_To_Visibility(phase);
            }
            private void UpdateFallback_ViewModel_MeetingUploadPrompt_IsVisible_Cast_IsVisible_To_Visibility(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj73, (Microsoft.UI.Xaml.Visibility)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Visibility), "Collapsed") );
                }
            }
            private void UpdateFallback_ViewModel_MeetingUploadPrompt_Text(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj73, "", null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj123, "", null);
                }
            }
            private void UpdateFallback_ViewModel_OfflineNudge(int phase)
            {
                UpdateFallback_ViewModel_OfflineNudge_IsVisible(phase);
                UpdateFallback_ViewModel_OfflineNudge_Text(phase);
                UpdateFallback_ViewModel_OfflineNudge_ActionLabel(phase);
            }
            private void UpdateFallback_ViewModel_OfflineNudge_IsVisible(int phase)
            {
                UpdateFallback_ViewModel_OfflineNudge_IsVisible_Cast_IsVisible_To_Visibility(phase);
            }
            private void UpdateFallback_ViewModel_OfflineNudge_IsVisible_Cast_IsVisible_To_Visibility(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj74, (Microsoft.UI.Xaml.Visibility)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Visibility), "Collapsed") );
                }
            }
            private void UpdateFallback_ViewModel_OfflineNudge_Text(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj74, "", null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj120, "", null);
                }
            }
            private void UpdateFallback_ViewModel_StudioSections(int phase)
            {
                UpdateFallback_ViewModel_StudioSections_ShowsNeedsYou(phase);
                UpdateFallback_ViewModel_StudioSections_HasPrompts(phase);
                UpdateFallback_ViewModel_StudioSections_ShowsReady(phase);
                UpdateFallback_ViewModel_StudioSections_HasNeedsYou(phase);
            }
            private void UpdateFallback_ViewModel_StudioSections_ShowsNeedsYou(int phase)
            {
                UpdateFallback_ViewModel_StudioSections_ShowsNeedsYou_Cast_ShowsNeedsYou_To_Visibility(phase);
            }
            private void UpdateFallback_ViewModel_StudioSections_ShowsNeedsYou_Cast_ShowsNeedsYou_To_Visibility(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj76, (Microsoft.UI.Xaml.Visibility)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Visibility), "Collapsed") );
                }
            }
            private void UpdateFallback_ViewModel_StudioSections_HasPrompts(int phase)
            {
                UpdateFallback_ViewModel_StudioSections_HasPrompts_Cast_HasPrompts_To_Visibility(phase);
            }
            private void UpdateFallback_ViewModel_StudioSections_HasPrompts_Cast_HasPrompts_To_Visibility(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj77, (Microsoft.UI.Xaml.Visibility)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Visibility), "Collapsed") );
                }
            }
            private void UpdateFallback_ViewModel_StudioSections_ShowsReady(int phase)
            {
                UpdateFallback_ViewModel_StudioSections_ShowsReady_Cast_ShowsReady_To_Visibility(phase);
            }
            private void UpdateFallback_ViewModel_StudioSections_ShowsReady_Cast_ShowsReady_To_Visibility(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj113, (Microsoft.UI.Xaml.Visibility)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Visibility), "Collapsed") );
                }
            }
            private void UpdateFallback_ViewModel_StudioSections_HasNeedsYou(int phase)
            {
                UpdateFallback_ViewModel_StudioSections_HasNeedsYou_Cast_HasNeedsYou_To_Visibility(phase);
            }
            private void UpdateFallback_ViewModel_StudioSections_HasNeedsYou_Cast_HasNeedsYou_To_Visibility(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj114, (Microsoft.UI.Xaml.Visibility)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Visibility), "Collapsed") );
                }
            }
            private void UpdateFallback_ViewModel_OfflineNudge_ActionLabel(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj121, global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), ""), null);
                }
            }
            private void UpdateFallback_ViewModel_MeetingUploadPrompt_KeepLabel(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj124, global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), ""), null);
                }
            }
            private void UpdateFallback_ViewModel_MeetingUploadPrompt_UploadLabel(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj125, global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), ""), null);
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private partial class HomeView_obj1_BindingsTracking 
            {
                private global::System.WeakReference<HomeView.HomeView_obj1_Bindings> weakRefToBindingObj; 

                private global::Cortex.App.Pages.Home.HomeViewModel cache_ViewModel = null;

                private global::Cortex.App.Shell.ShellRail cache_Rail = null;

                private global::Cortex.App.Settings.LocalMeetingUploadPromptViewModel cache_ViewModel_MeetingUploadPrompt = null;

                private global::Cortex.App.Settings.OfflineNudgeViewModel cache_ViewModel_OfflineNudge = null;

                private global::Cortex.App.Pages.Home.StudioHomeSectionsViewModel cache_ViewModel_StudioSections = null;

                private global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.SuggestionRow> cache_ViewModel_Suggestions = null;

                private global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.CallRow> cache_ViewModel_Recent = null;

                private global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ImproveCard> cache_ViewModel_Improve = null;

                private global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ListRow> cache_ViewModel_Lists = null;

                private global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.NoteRow> cache_ViewModel_Notes = null;

                private global::Cortex.App.Pages.Home.TodayCardViewModel cache_ViewModel_Today = null;

                private global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayActionRow> cache_ViewModel_Today_NeedsYou = null;

                private global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayNextRow> cache_ViewModel_Today_Next = null;

                public HomeView_obj1_BindingsTracking(HomeView.HomeView_obj1_Bindings obj) 
                {
                    weakRefToBindingObj = new global::System.WeakReference<HomeView.HomeView_obj1_Bindings>(obj);    
                }
                public HomeView.HomeView_obj1_Bindings TryGetBindingObject()
                {
                    HomeView.HomeView_obj1_Bindings bindingObject = null;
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
                    UpdateChildListeners_Rail(null);
                    UpdateChildListeners_ViewModel_MeetingUploadPrompt(null);
                    UpdateChildListeners_ViewModel_OfflineNudge(null);
                    UpdateChildListeners_ViewModel_StudioSections(null);
                    UpdateChildListeners_ViewModel_Suggestions(null);
                    UpdateChildListeners_ViewModel_Recent(null);
                    UpdateChildListeners_ViewModel_Improve(null);
                    UpdateChildListeners_ViewModel_Lists(null);
                    UpdateChildListeners_ViewModel_Notes(null);
                    UpdateChildListeners_ViewModel_Today(null);
                    UpdateChildListeners_ViewModel_Today_NeedsYou(null);
                    UpdateChildListeners_ViewModel_Today_Next(null);
                }
                
                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    var bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        var senderAsObj = sender as global::Cortex.App.Pages.Home.HomeViewModel;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (senderAsObj != null)
                            {
                                bindings.Update_ViewModel_IsPoolOpen(senderAsObj.IsPoolOpen, DATA_CHANGED);
                                bindings.Update_ViewModel_IsConfirmingDelete(senderAsObj.IsConfirmingDelete, DATA_CHANGED);
                                bindings.Update_ViewModel_SuggestionPool(senderAsObj.SuggestionPool, DATA_CHANGED);
                                bindings.Update_ViewModel_MeetingUploadPrompt(senderAsObj.MeetingUploadPrompt, DATA_CHANGED);
                                bindings.Update_ViewModel_OfflineNudge(senderAsObj.OfflineNudge, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsGuestBanner(senderAsObj.ShowsGuestBanner, DATA_CHANGED);
                                bindings.Update_ViewModel_StudioSections(senderAsObj.StudioSections, DATA_CHANGED);
                                bindings.Update_ViewModel_Suggestions(senderAsObj.Suggestions, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsEmptyState(senderAsObj.ShowsEmptyState, DATA_CHANGED);
                                bindings.Update_ViewModel_Recent(senderAsObj.Recent, DATA_CHANGED);
                                bindings.Update_ViewModel_Improve(senderAsObj.Improve, DATA_CHANGED);
                                bindings.Update_ViewModel_Lists(senderAsObj.Lists, DATA_CHANGED);
                                bindings.Update_ViewModel_Notes(senderAsObj.Notes, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsRecordMeeting(senderAsObj.ShowsRecordMeeting, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsToday(senderAsObj.ShowsToday, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsConnectNudge(senderAsObj.ShowsConnectNudge, DATA_CHANGED);
                                bindings.Update_ViewModel_Today(senderAsObj.Today, DATA_CHANGED);
                            } else 
                            {
                                bindings.UpdateFallback_ViewModel_MeetingUploadPrompt(DATA_CHANGED);
                                bindings.UpdateFallback_ViewModel_OfflineNudge(DATA_CHANGED);
                                bindings.UpdateFallback_ViewModel_StudioSections(DATA_CHANGED);
                            }
                        } else 
                        {
                            switch (propName)
                            {
                                case "IsPoolOpen":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_IsPoolOpen(senderAsObj.IsPoolOpen, DATA_CHANGED);
                                    }
                                    break;
                                case "IsConfirmingDelete":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_IsConfirmingDelete(senderAsObj.IsConfirmingDelete, DATA_CHANGED);
                                    }
                                    break;
                                case "SuggestionPool":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_SuggestionPool(senderAsObj.SuggestionPool, DATA_CHANGED);
                                    }
                                    break;
                                case "MeetingUploadPrompt":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_MeetingUploadPrompt(senderAsObj.MeetingUploadPrompt, DATA_CHANGED);
                                    } else 
                                    {
                                        bindings.UpdateFallback_ViewModel_MeetingUploadPrompt(DATA_CHANGED);
                                    }
                                    break;
                                case "OfflineNudge":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_OfflineNudge(senderAsObj.OfflineNudge, DATA_CHANGED);
                                    } else 
                                    {
                                        bindings.UpdateFallback_ViewModel_OfflineNudge(DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsGuestBanner":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsGuestBanner(senderAsObj.ShowsGuestBanner, DATA_CHANGED);
                                    }
                                    break;
                                case "StudioSections":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_StudioSections(senderAsObj.StudioSections, DATA_CHANGED);
                                    } else 
                                    {
                                        bindings.UpdateFallback_ViewModel_StudioSections(DATA_CHANGED);
                                    }
                                    break;
                                case "Suggestions":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_Suggestions(senderAsObj.Suggestions, DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsEmptyState":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsEmptyState(senderAsObj.ShowsEmptyState, DATA_CHANGED);
                                    }
                                    break;
                                case "Recent":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_Recent(senderAsObj.Recent, DATA_CHANGED);
                                    }
                                    break;
                                case "Improve":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_Improve(senderAsObj.Improve, DATA_CHANGED);
                                    }
                                    break;
                                case "Lists":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_Lists(senderAsObj.Lists, DATA_CHANGED);
                                    }
                                    break;
                                case "Notes":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_Notes(senderAsObj.Notes, DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsRecordMeeting":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsRecordMeeting(senderAsObj.ShowsRecordMeeting, DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsToday":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsToday(senderAsObj.ShowsToday, DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsConnectNudge":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsConnectNudge(senderAsObj.ShowsConnectNudge, DATA_CHANGED);
                                    }
                                    break;
                                case "Today":
                                    if (senderAsObj != null)
                                    {
                                        bindings.Update_ViewModel_Today(senderAsObj.Today, DATA_CHANGED);
                                    }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                public void UpdateChildListeners_ViewModel(global::Cortex.App.Pages.Home.HomeViewModel obj)
                {
                    if (obj != cache_ViewModel)
                    {
                        if (cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel).PropertyChanged -= this.PropertyChanged_ViewModel;
                            cache_ViewModel = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel;
                        }
                    }
                }
                public void PropertyChanged_Rail(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    var bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        var senderAsObj = sender as Cortex.App.Shell.ShellRail;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (senderAsObj != null)
                            {
                                bindings.Update_Rail_Padding(senderAsObj.Padding, DATA_CHANGED);
                            }
                        } else if (propName == "Padding")
                        {
                            if (senderAsObj != null)
                            {
                                bindings.Update_Rail_Padding(senderAsObj.Padding, DATA_CHANGED);
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                public void UpdateChildListeners_Rail(Cortex.App.Shell.ShellRail obj)
                {
                    if (obj != cache_Rail)
                    {
                        if (cache_Rail != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Rail).PropertyChanged -= this.PropertyChanged_Rail;
                            cache_Rail = null;
                        }
                        if (obj != null)
                        {
                            cache_Rail = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_Rail;
                        }
                    }
                }

            }
        }
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace Cortex.App.Shell
{
    partial class DesktopControlPage : 
        global::Microsoft.UI.Xaml.Controls.UserControl
    {
        partial class DesktopControlPage_obj1_Bindings
        {
            // Update methods for each path node used in binding steps.
            private void Update_ViewModel(global::Cortex.App.Settings.DesktopControlSettingsViewModel obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_ShowsAdvanced(obj.ShowsAdvanced, phase);
                        Update_ViewModel_ConfirmingStartOver(obj.ConfirmingStartOver, phase);
                        Update_ViewModel_CancelStartOverCommand(obj.CancelStartOverCommand, phase);
                        Update_ViewModel_ConfirmStartOverCommand(obj.ConfirmStartOverCommand, phase);
                        Update_ViewModel_StartOverCommand(obj.StartOverCommand, phase);
                        Update_ViewModel_OpenMicrophoneSettingsCommand(obj.OpenMicrophoneSettingsCommand, phase);
                        Update_ViewModel_MusicChoices(obj.MusicChoices, phase);
                        Update_ViewModel_MusicChoice(obj.MusicChoice, phase);
                        Update_ViewModel_HasPrimaryProject(obj.HasPrimaryProject, phase);
                        Update_ViewModel_LinkTone(obj.LinkTone, phase);
                        Update_ViewModel_LinkText(obj.LinkText, phase);
                        Update_ViewModel_ControlApps(obj.ControlApps, phase);
                        Update_ViewModel_AutoRun(obj.AutoRun, phase);
                        Update_ViewModel_AutoRunHeldByDesktopMode(obj.AutoRunHeldByDesktopMode, phase);
                        Update_ViewModel_ModelPlanChoices(obj.ModelPlanChoices, phase);
                        Update_ViewModel_ModelPlanChoice(obj.ModelPlanChoice, phase);
                        Update_ViewModel_ShowsOrbPin(obj.ShowsOrbPin, phase);
                        Update_ViewModel_Keys(obj.Keys, phase);
                        Update_ViewModel_CallKeyNote(obj.CallKeyNote, phase);
                        Update_ViewModel_HasCallKeyNote(obj.HasCallKeyNote, phase);
                        Update_ViewModel_DesktopModeKeyEnabled(obj.DesktopModeKeyEnabled, phase);
                        Update_ViewModel_DesktopModeKeyInfo(obj.DesktopModeKeyInfo, phase);
                        Update_ViewModel_DictationKeyToken(obj.DictationKeyToken, phase);
                        Update_ViewModel_CallKeyEnabled(obj.CallKeyEnabled, phase);
                        Update_ViewModel_CallKeyInfo(obj.CallKeyInfo, phase);
                        Update_ViewModel_HotkeyDisplay(obj.HotkeyDisplay, phase);
                        Update_ViewModel_HotkeyMessage(obj.HotkeyMessage, phase);
                        Update_ViewModel_HasHotkeyMessage(obj.HasHotkeyMessage, phase);
                        Update_ViewModel_WakeWordEnabled(obj.WakeWordEnabled, phase);
                        Update_ViewModel_WakeWordAvailable(obj.WakeWordAvailable, phase);
                        Update_ViewModel_WakeWordLabel(obj.WakeWordLabel, phase);
                        Update_ViewModel_WakeWordHint(obj.WakeWordHint, phase);
                        Update_ViewModel_WakeWordStatusTone(obj.WakeWordStatusTone, phase);
                        Update_ViewModel_WakeWordStatus(obj.WakeWordStatus, phase);
                        Update_ViewModel_HasWakeWordStatus(obj.HasWakeWordStatus, phase);
                        Update_ViewModel_WakeWordSettingsLinkTitle(obj.WakeWordSettingsLinkTitle, phase);
                        Update_ViewModel_OpenWakeWordSettingsCommand(obj.OpenWakeWordSettingsCommand, phase);
                        Update_ViewModel_HasWakeWordSettingsLink(obj.HasWakeWordSettingsLink, phase);
                        Update_ViewModel_WakeWordModelStatus(obj.WakeWordModelStatus, phase);
                        Update_ViewModel_HasWakeWordModelStatus(obj.HasWakeWordModelStatus, phase);
                        Update_ViewModel_WakeWordInfo(obj.WakeWordInfo, phase);
                        Update_ViewModel_OrbPinChoices(obj.OrbPinChoices, phase);
                        Update_ViewModel_OrbPinChoice(obj.OrbPinChoice, phase);
                        Update_ViewModel_ChoosesHandsVisibility(obj.ChoosesHandsVisibility, phase);
                        Update_ViewModel_ShowsMethod(obj.ShowsMethod, phase);
                        Update_ViewModel_HasPendingConsent(obj.HasPendingConsent, phase);
                        Update_ViewModel_HasDesktopSetup(obj.HasDesktopSetup, phase);
                        Update_ViewModel_PastRunsCommand(obj.PastRunsCommand, phase);
                        Update_ViewModel_PastRunCount(obj.PastRunCount, phase);
                        Update_ViewModel_HasSetupTask(obj.HasSetupTask, phase);
                        Update_ViewModel_SetupTaskGoal(obj.SetupTaskGoal, phase);
                        Update_ViewModel_ContinueSetupTaskCommand(obj.ContinueSetupTaskCommand, phase);
                        Update_ViewModel_CanContinueSetupTask(obj.CanContinueSetupTask, phase);
                        Update_ViewModel_DiscardSetupTaskCommand(obj.DiscardSetupTaskCommand, phase);
                        Update_ViewModel_CheckDesktopAccessCommand(obj.CheckDesktopAccessCommand, phase);
                        Update_ViewModel_CanCheckDesktopAccess(obj.CanCheckDesktopAccess, phase);
                        Update_ViewModel_DesktopAccessDetail(obj.DesktopAccessDetail, phase);
                        Update_ViewModel_HasDesktopAccessDetail(obj.HasDesktopAccessDetail, phase);
                        Update_ViewModel_DesktopAccessStatus(obj.DesktopAccessStatus, phase);
                        Update_ViewModel_HasDesktopAccessStatus(obj.HasDesktopAccessStatus, phase);
                        Update_ViewModel_ConsentTitle(obj.ConsentTitle, phase);
                        Update_ViewModel_ConsentMessage(obj.ConsentMessage, phase);
                        Update_ViewModel_CancelConsentCommand(obj.CancelConsentCommand, phase);
                        Update_ViewModel_ConsentConfirm(obj.ConsentConfirm, phase);
                        Update_ViewModel_ConfirmConsentCommand(obj.ConfirmConsentCommand, phase);
                        Update_ViewModel_MethodChoices(obj.MethodChoices, phase);
                        Update_ViewModel_MethodChoice(obj.MethodChoice, phase);
                        Update_ViewModel_MethodDetail(obj.MethodDetail, phase);
                        Update_ViewModel_MethodForced(obj.MethodForced, phase);
                        Update_ViewModel_HasMethodForced(obj.HasMethodForced, phase);
                        Update_ViewModel_VisionLine(obj.VisionLine, phase);
                        Update_ViewModel_HasVisionLine(obj.HasVisionLine, phase);
                        Update_ViewModel_VisionAction(obj.VisionAction, phase);
                        Update_ViewModel_VisionActionCommand(obj.VisionActionCommand, phase);
                        Update_ViewModel_HasVisionAction(obj.HasVisionAction, phase);
                        Update_ViewModel_IsHandsShowMe(obj.IsHandsShowMe, phase);
                        Update_ViewModel_IsHandsGhost(obj.IsHandsGhost, phase);
                        Update_ViewModel_IsHandsOff(obj.IsHandsOff, phase);
                        Update_ViewModel_DesktopControlEnabled(obj.DesktopControlEnabled, phase);
                    }
                }
                else
                {
                    // produce fallback values for collapsed node.
                    if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                    {
                        UpdateFallback_ViewModel_ShowsAdvanced(phase);
                        UpdateFallback_ViewModel_ConfirmingStartOver(phase);
                        UpdateFallback_ViewModel_HasPrimaryProject(phase);
                        UpdateFallback_ViewModel_ControlApps(phase);
                        UpdateFallback_ViewModel_AutoRun(phase);
                        UpdateFallback_ViewModel_AutoRunHeldByDesktopMode(phase);
                        UpdateFallback_ViewModel_ShowsOrbPin(phase);
                        UpdateFallback_ViewModel_Keys(phase);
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
                    }
                }
            }
            private void Update_ViewModel_ShowsAdvanced(global::System.Boolean obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    Update_ViewModel_ShowsAdvanced_Cast_ShowsAdvanced_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsAdvanced_Cast_ShowsAdvanced_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj5, obj);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_AdvancedGroup(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj6, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_Footer(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj7, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_FooterInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj8, obj, null);
                }
            }
            private void Update_ViewModel_ConfirmingStartOver(global::System.Boolean obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    Update_ViewModel_ConfirmingStartOver_Cast_ConfirmingStartOver_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ConfirmingStartOver_Cast_ConfirmingStartOver_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj9, obj);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_StartOverTitle(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj10, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_StartOverMessage(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj11, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_Cancel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj12, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj95, obj, null);
                }
            }
            private void Update_ViewModel_CancelStartOverCommand(global::System.Windows.Input.ICommand obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj12, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_StartOverConfirm(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj13, obj, null);
                }
            }
            private void Update_ViewModel_ConfirmStartOverCommand(global::System.Windows.Input.ICommand obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj13, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_StartOverLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj14, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj15, obj, null);
                }
            }
            private void Update_ViewModel_StartOverCommand(global::System.Windows.Input.ICommand obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj15, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MicrophoneOpen(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj16, obj, null);
                }
            }
            private void Update_ViewModel_OpenMicrophoneSettingsCommand(global::System.Windows.Input.ICommand obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj16, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MicrophoneSettingsUri(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(this.obj16, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MicrophoneLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj17, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MicrophoneInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj18, obj, null);
                }
            }
            private void Update_ViewModel_MusicChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_ItemsSource(this.obj19, obj, null);
                }
            }
            private void Update_ViewModel_MusicChoice(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_SelectedItem(this.obj19, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MusicServiceLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj19, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj20, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_MusicServiceInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj21, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_PrimaryProjectPrompt(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj22, obj, null);
                }
            }
            private void Update_ViewModel_HasPrimaryProject(global::System.Boolean obj, int phase)
            {
                Update_Cortex_App_Shared_Show_M_IfNot_1678377716(phase);
            }
            private void Update_Cortex_App_Shared_Show_M_IfNot_1678377716(int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Show_M_IfNot_1678377716"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Shared_Show_M_IfNot_1678377716);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_PrimaryProjectLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj23, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj24, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_PrimaryProjectInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj25, obj, null);
                }
            }
            private void Update_ViewModel_LinkTone(global::Cortex.App.Shared.Tone obj, int phase)
            {
                Update_Cortex_App_Shared_Ink_M_ToneBrush_4219033961(phase);
            }
            private void Update_Cortex_App_Shared_Ink_M_ToneBrush_4219033961(int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Shared_Ink_M_ToneBrush_4219033961"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Shared_Ink_M_ToneBrush_4219033961);
                }
            }
            private void Update_ViewModel_LinkText(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj27, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_LinkLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj28, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_LinkInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj29, obj, null);
                }
            }
            private void Update_ViewModel_ControlApps(global::System.Boolean obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj30, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ControlAppsLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj30, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj32, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ControlAppsHint(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj31, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ControlAppsInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj33, obj, null);
                }
            }
            private void Update_ViewModel_AutoRun(global::System.Boolean obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj34, (global::System.Boolean?)obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_AutoRunLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj34, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj37, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_AutoRunHint(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj35, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_AutoRunDesktopModeHint(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj36, obj, null);
                }
            }
            private void Update_ViewModel_AutoRunHeldByDesktopMode(global::System.Boolean obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    Update_ViewModel_AutoRunHeldByDesktopMode_Cast_AutoRunHeldByDesktopMode_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_AutoRunHeldByDesktopMode_Cast_AutoRunHeldByDesktopMode_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj36, obj);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_AutoRunInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj38, obj, null);
                }
            }
            private void Update_ViewModel_ModelPlanChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_ItemsSource(this.obj39, obj, null);
                }
            }
            private void Update_ViewModel_ModelPlanChoice(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_SettingsDropdown_SelectedItem(this.obj39, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ModelPlanLabel(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj39, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj40, obj, null);
                }
            }
            private void Update_Cortex_App_Settings_DesktopControlText_ModelPlanInfo(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Cortex_App_Theme_InfoButton_Text(this.obj41, obj, null);
                }
            }
            private void Update_ViewModel_ShowsOrbPin(global::System.Boolean obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    Update_ViewModel_ShowsOrbPin_Cast_ShowsOrbPin_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsOrbPin_Cast_ShowsOrbPin_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj42, obj);
                }
            }
            private void Update_Cortex_App_Settings_DictationText_Title(global::System.String obj, int phase)
            {

                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj43, obj, null);
                    global::Cortex.App.Shell.DesktopControlPage.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj55, obj, null);
                }
            }
        }
    }
}

#pragma warning restore 1591

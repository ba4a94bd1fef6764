#pragma warning disable 1591

namespace Cortex.App.Call
{
    public sealed partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class CallView_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, ICallView_Bindings
        {
            private void Invoke_Cortex_App_Call_CallView_M_RunsOnGlyph_2412326047(global::System.Int32 phase) 
            {
                global::System.Nullable<global::Cortex.App.Island.MeetingRunsOn> value;
                if (!TryGet_ViewModel_NotesWhere(out value))
                {
                    return;
                }
                global::System.String result = global::Cortex.App.Call.CallView.RunsOnGlyph(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj185, result, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_CaptureStroke_3817750035(global::System.Int32 phase) 
            {
                global::System.Boolean value;
                if (!TryGet_ViewModel_CapturePaused(out value))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Cortex.App.Call.CallView.CaptureStroke(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Shapes_Shape_Stroke(obj187, result, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_CaptureFill_3817750035(global::System.Int32 phase) 
            {
                global::System.Boolean value;
                if (!TryGet_ViewModel_CapturePaused(out value))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Cortex.App.Call.CallView.CaptureFill(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(obj187, result, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_PillInk_2263823802(global::System.Int32 phase) 
            {
                global::System.Boolean value;
                if (!TryGet_ViewModel_CodingModeTurningOff(out value))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Cortex.App.Call.CallView.PillInk(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj195, result, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj196, result, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj197, result, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj198, result, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_PillInk_122963838(global::System.Int32 phase) 
            {
                global::System.Boolean value;
                if (!TryGet_ViewModel_DesktopModeTurningOff(out value))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Cortex.App.Call.CallView.PillInk(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj201, result, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj202, result, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj203, result, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj204, result, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_TitleGlyph_1813094984(global::System.Int32 phase) 
            {
                global::System.Boolean value;
                if (!TryGet_ViewModel_NotesModeOn(out value))
                {
                    return;
                }
                global::System.String result = global::Cortex.App.Call.CallView.TitleGlyph(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj219, result, null);
                }
            }

            private void Invoke_Cortex_App_Call_CallView_M_IfStarted_1809265583(global::System.Int32 phase) 
            {
                global::System.Nullable<global::System.DateTimeOffset> value;
                if (!TryGet_ViewModel_CallStartedAt(out value))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility result = global::Cortex.App.Call.CallView.IfStarted(value);

                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj221, result);
                }
            }

            private void CompleteUpdate(global::System.Int32 phase) 
            {
                global::System.Collections.Generic.Dictionary<global::System.String, InvokeFunctionDelegate> pendingFunctions = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<global::System.String, InvokeFunctionDelegate>();
                foreach (global::Cortex.App.Call.CallView.CallView_obj1_Bindings.InvokeFunctionDelegate d in pendingFunctions.Values)
                {
                    d(phase);
                }
            }

            private void Update_(global::Cortex.App.Call.CallView obj, global::System.Int32 phase)
            {
                if (obj != null && (phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    Update_ViewModel(obj.ViewModel, phase);
                }
                Update_Cortex_App_Call_CallControlRow_EndPillHelp("End call", phase);
                Update_Cortex_App_Call_CallControlRow_EndPill("End", phase);
                Update_Cortex_App_Call_CallControlRow_SideMic("mic", phase);
                Update_Cortex_App_Call_CallControlRow_ChooseDevices("Choose microphone and speaker", phase);
                Update_Cortex_App_Call_CallView_M_HeldOpacity_644819079(phase);
                Update_Cortex_App_Call_CallView_M_SideInk_174465525(phase);
                Update_Cortex_App_Call_CallView_M_SoundGlyph_174465525(phase);
                Update_Cortex_App_Shared_Glyphs_Headset("\uE95B", phase);
                Update_Cortex_App_Call_CallView_M_SideInk_728656200(phase);
                Update_Cortex_App_Call_CallView_M_MicGlyph_728656200(phase);
                Update_Cortex_App_Call_CallControlRow_CopyTranscript("Copy transcript", phase);
                Update_Cortex_App_Call_CallView_M_PhotoTip_1558369134(phase);
                Update_Cortex_App_Call_CallControlRow_AddPhoto("Add a photo", phase);
                Update_Cortex_App_Call_CallView_ShareScreenUnavailable(global::Cortex.App.Call.CallView.ShareScreenUnavailable, phase);
                Update_Cortex_App_Call_CallControlRow_ShareScreen("Share screen", phase);
                Update_Cortex_App_Call_CallControlRow_SendMessage("Send message", phase);
                Update_Cortex_App_Call_CallView_M_KeyboardGlyph_762219536(phase);
                Update_Cortex_App_Call_CallControlRow_ComposerPlaceholder("type a message…", phase);
                Update_Cortex_App_Shared_Show_M_IfEmpty_3121673796(phase);
                Update_Cortex_App_Shared_Show_M_IfNot_270420951(phase);
                Update_Cortex_App_Call_CallControlRow_StopPlayback("Stop", phase);
                Update_Cortex_App_Call_CallView_M_IfPlaying_2596648246(phase);
                Update_Cortex_App_Call_CallControlRow_OfflineConfirm("Confirm", phase);
                Update_Cortex_App_Call_CallControlRow_OfflineCancel("Cancel", phase);
                Update_Cortex_App_Call_CallControlRow_CatchUp("New below · tap to catch up", phase);
                Update_Cortex_App_Shared_Audio_AudioDeviceText_SwitchMic("Switch mic", phase);
                Update_Cortex_App_Call_CallView_M_OrbAccessibility_2088322524(phase);
                Update_Cortex_App_Call_DesktopModeText_NoAsking("Acts without asking, except to delete or pay", phase);
                Update_Cortex_App_Call_CallView_M_NotesDotStroke_75647431(phase);
                Update_Cortex_App_Call_CallView_M_NotesDotFill_75647431(phase);
                Update_Cortex_App_Call_CallView_M_IfNoNotesIcon_2205018689(phase);
                Update_Cortex_App_Call_CallView_M_NotesGlyph_2205018689(phase);
                Update_Cortex_App_Call_CallView_M_IfNotesIcon_2205018689(phase);
                Update_Cortex_App_Call_CallView_M_RunsOnGlyph_2412326047(phase);
                Update_Cortex_App_Call_CallView_M_CaptureStroke_3817750035(phase);
                Update_Cortex_App_Call_CallView_M_CaptureFill_3817750035(phase);
                Update_Cortex_App_Call_CaptureText_Stop("Stop", phase);
                Update_Cortex_App_Call_CaptureText_StopA11y("Stop dictating", phase);
                Update_Cortex_App_Modes_ModesText_SwitchA11y("Switch mode", phase);
                Update_Cortex_App_Call_CodingModeText_On("Coding mode on", phase);
                Update_Cortex_App_Call_CodingModeText_TurnOffA11y("Turn off coding mode", phase);
                Update_Cortex_App_Call_CallView_M_PillInk_2263823802(phase);
                Update_Cortex_App_Call_CodingModeText_Title("Coding mode", phase);
                Update_Cortex_App_Shared_Glyphs_ChevronDown("\uE70D", phase);
                Update_Cortex_App_Call_DesktopModeText_TurnOffA11y("Turn off desktop mode", phase);
                Update_Cortex_App_Call_CallView_M_PillInk_122963838(phase);
                Update_Cortex_App_Call_DesktopModeText_Title("Desktop mode", phase);
                Update_Cortex_Core_Sessions_Translate_TranslateCopy_Repeat("Repeat", phase);
                Update_Cortex_Core_Sessions_Translate_TranslateCopy_RepeatHint("Say the last translation again", phase);
                Update_Cortex_Core_Sessions_Translate_TranslateCopy_Stop("Stop", phase);
                Update_Cortex_Core_Sessions_Translate_TranslateCopy_StopA11y("Stop translating", phase);
                Update_Cortex_Core_Sessions_Translate_TranslateCopy_ChangeLanguages("Change languages", phase);
                Update_Cortex_Core_Sessions_Translate_TranslateCopy_PillTitle("Translating", phase);
                Update_Cortex_App_Modes_ModeGlyphs_Talk("\uE720", phase);
                Update_Cortex_App_Modes_ModesText_TalkName("Talk", phase);
                Update_Cortex_App_Call_CallView_M_TitleGlyph_1813094984(phase);
                Update_Cortex_App_Call_CallView_M_IfStarted_1809265583(phase);
                CompleteUpdate(phase);
            }
            private void Update_ViewModel(global::Cortex.App.ViewModels.CallViewModel obj, global::System.Int32 phase)
            {
                bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_EndCommand(obj.EndCommand, phase);
                        Update_ViewModel_ToggleMuteCommand(obj.ToggleMuteCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_IsMuted(obj.IsMuted, phase);
                        Update_ViewModel_MicTip(obj.MicTip, phase);
                        Update_ViewModel_MicStateText(obj.MicStateText, phase);
                        Update_ViewModel_OffersDevices(obj.OffersDevices, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_ToggleSoundCommand(obj.ToggleSoundCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_SoundButtonActive(obj.SoundButtonActive, phase);
                        Update_ViewModel_SoundHeld(obj.SoundHeld, phase);
                        Update_ViewModel_SoundTip(obj.SoundTip, phase);
                        Update_ViewModel_SoundName(obj.SoundName, phase);
                        Update_ViewModel_SoundStateText(obj.SoundStateText, phase);
                        Update_ViewModel_IsOutputMuted(obj.IsOutputMuted, phase);
                        Update_ViewModel_IsComposing(obj.IsComposing, phase);
                        Update_ViewModel_PhotoAvailable(obj.PhotoAvailable, phase);
                        Update_ViewModel_ShowsPhotoButton(obj.ShowsPhotoButton, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_ToggleComposeCommand(obj.ToggleComposeCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_ShowsTyping(obj.ShowsTyping, phase);
                        Update_ViewModel_KeyboardToggleLabel(obj.KeyboardToggleLabel, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_SendCommand(obj.SendCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_Draft(obj.Draft, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_LocalApprovals(obj.LocalApprovals, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_HasLocalApprovals(obj.HasLocalApprovals, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_McpApprovals(obj.McpApprovals, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_HasMcpApprovals(obj.HasMcpApprovals, phase);
                        Update_ViewModel_HasCodingPanel(obj.HasCodingPanel, phase);
                        Update_ViewModel_PinnedEntry(obj.PinnedEntry, phase);
                        Update_ViewModel_HasPinned(obj.HasPinned, phase);
                        Update_ViewModel_CodingPanel(obj.CodingPanel, phase);
                        Update_ViewModel_StatusIsLive(obj.StatusIsLive, phase);
                        Update_ViewModel_StatusIsError(obj.StatusIsError, phase);
                        Update_ViewModel_StatusLine(obj.StatusLine, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_StopClipCommand(obj.StopClipCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_StatusLineState(obj.StatusLineState, phase);
                        Update_ViewModel_OffersOfflineConfirm(obj.OffersOfflineConfirm, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_OfflineConfirmCommand(obj.OfflineConfirmCommand, phase);
                        Update_ViewModel_OfflineCancelCommand(obj.OfflineCancelCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_WorkOfflineGap(obj.WorkOfflineGap, phase);
                        Update_ViewModel_OffersWorkOffline(obj.OffersWorkOffline, phase);
                        Update_ViewModel_RetryGap(obj.RetryGap, phase);
                        Update_ViewModel_OffersRetry(obj.OffersRetry, phase);
                        Update_ViewModel_ModelDownloadGap(obj.ModelDownloadGap, phase);
                        Update_ViewModel_OffersModelDownload(obj.OffersModelDownload, phase);
                        Update_ViewModel_SpeechServerRestartGap(obj.SpeechServerRestartGap, phase);
                        Update_ViewModel_OffersSpeechServerRestart(obj.OffersSpeechServerRestart, phase);
                        Update_ViewModel_VoiceRuntimeGap(obj.VoiceRuntimeGap, phase);
                        Update_ViewModel_OffersVoiceRuntime(obj.OffersVoiceRuntime, phase);
                        Update_ViewModel_VoiceRuntimeLinkText(obj.VoiceRuntimeLinkText, phase);
                        Update_ViewModel_SpeechServerRestartLinkText(obj.SpeechServerRestartLinkText, phase);
                        Update_ViewModel_ModelDownloadLinkText(obj.ModelDownloadLinkText, phase);
                        Update_ViewModel_RetryLinkText(obj.RetryLinkText, phase);
                        Update_ViewModel_WorkOfflineLinkText(obj.WorkOfflineLinkText, phase);
                        Update_ViewModel_CodingGuide(obj.CodingGuide, phase);
                        Update_ViewModel_ShowsCodingGuide(obj.ShowsCodingGuide, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_Rows(obj.Rows, phase);
                        Update_ViewModel_InterimLines(obj.InterimLines, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_StreamingEntry(obj.StreamingEntry, phase);
                        Update_ViewModel_HasStreamingAgentText(obj.HasStreamingAgentText, phase);
                        Update_ViewModel_HasNotice(obj.HasNotice, phase);
                        Update_ViewModel_Notice(obj.Notice, phase);
                        Update_ViewModel_ShowsSwitchMic(obj.ShowsSwitchMic, phase);
                        Update_ViewModel_HasNotesEntry(obj.HasNotesEntry, phase);
                        Update_ViewModel_TranslationCaptionsShown(obj.TranslationCaptionsShown, phase);
                        Update_ViewModel_NotesEntry(obj.NotesEntry, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_InterruptCommand(obj.InterruptCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_CanInterrupt(obj.CanInterrupt, phase);
                        Update_ViewModel_Title(obj.Title, phase);
                        Update_ViewModel_IdentityHelpText(obj.IdentityHelpText, phase);
                        Update_ViewModel_TalkPillShown(obj.TalkPillShown, phase);
                        Update_ViewModel_TranslateTip(obj.TranslateTip, phase);
                        Update_ViewModel_TranslatePillShown(obj.TranslatePillShown, phase);
                        Update_ViewModel_DesktopPillShown(obj.DesktopPillShown, phase);
                        Update_ViewModel_CodingModeShown(obj.CodingModeShown, phase);
                        Update_ViewModel_CaptureLine(obj.CaptureLine, phase);
                        Update_ViewModel_DictationPillShown(obj.DictationPillShown, phase);
                        Update_ViewModel_NotesModeOn(obj.NotesModeOn, phase);
                        Update_ViewModel_ModeHint(obj.ModeHint, phase);
                        Update_ViewModel_ShowsModeHint(obj.ShowsModeHint, phase);
                        Update_ViewModel_NotesDetail(obj.NotesDetail, phase);
                        Update_ViewModel_HasNotesDetail(obj.HasNotesDetail, phase);
                        Update_ViewModel_NotesRecording(obj.NotesRecording, phase);
                        Update_ViewModel_NotesIcon(obj.NotesIcon, phase);
                        Update_ViewModel_NotesStatus(obj.NotesStatus, phase);
                        Update_ViewModel_NotesSpokenStatus(obj.NotesSpokenStatus, phase);
                        Update_ViewModel_HasNotesRunsOn(obj.HasNotesRunsOn, phase);
                        Update_ViewModel_NotesRunsOnHint(obj.NotesRunsOnHint, phase);
                        Update_ViewModel_NotesWhere(obj.NotesWhere, phase);
                        Update_ViewModel_NotesRunsOn(obj.NotesRunsOn, phase);
                        Update_ViewModel_CapturePaused(obj.CapturePaused, phase);
                        Update_ViewModel_CaptureMode(obj.CaptureMode, phase);
                        Update_ViewModel_CapturePlace(obj.CapturePlace, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_StopCaptureCommand(obj.StopCaptureCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_CodingModeDetail(obj.CodingModeDetail, phase);
                        Update_ViewModel_CodingDetailUnderPill(obj.CodingDetailUnderPill, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_TurnOffCodingModeCommand(obj.TurnOffCodingModeCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_CodingModeTurnOffText(obj.CodingModeTurnOffText, phase);
                        Update_ViewModel_CodingModeTurnOffName(obj.CodingModeTurnOffName, phase);
                        Update_ViewModel_CodingModeTurningOff(obj.CodingModeTurningOff, phase);
                        Update_ViewModel_CodingModePlace(obj.CodingModePlace, phase);
                        Update_ViewModel_DesktopModeTip(obj.DesktopModeTip, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_TurnOffDesktopModeCommand(obj.TurnOffDesktopModeCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_DesktopModeTurnOffText(obj.DesktopModeTurnOffText, phase);
                        Update_ViewModel_DesktopModeTurnOffName(obj.DesktopModeTurnOffName, phase);
                        Update_ViewModel_DesktopModeTurningOff(obj.DesktopModeTurningOff, phase);
                        Update_ViewModel_DesktopModePlace(obj.DesktopModePlace, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_RepeatTranslationCommand(obj.RepeatTranslationCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_CanRepeatTranslation(obj.CanRepeatTranslation, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_StopTranslatingCommand(obj.StopTranslatingCommand, phase);
                        Update_ViewModel_TranslatePicker(obj.TranslatePicker, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_TranslatePlace(obj.TranslatePlace, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        Update_ViewModel_ModesPicker(obj.ModesPicker, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        Update_ViewModel_CallStartedAt(obj.CallStartedAt, phase);
                        Update_ViewModel_OrbActivity(obj.OrbActivity, phase);
                        Update_ViewModel_OrbLevel(obj.OrbLevel, phase);
                    }
                }
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_TranslateCaptionsPanel_Call(obj168, obj, null);
                }
            }
            private void Update_ViewModel_EndCommand(global::Cortex.App.Shared.RelayCommand obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj99, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_EndPillHelp(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj99, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj99, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_EndPill(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj100, obj, null);
                }
            }
            private void Update_ViewModel_ToggleMuteCommand(global::Cortex.App.Shared.RelayCommand obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj101, obj, null);
                }
            }
            private void Update_ViewModel_IsMuted(global::System.Boolean obj, global::System.Int32 phase)
            {
                Update_Cortex_App_Call_CallView_M_SideInk_728656200(phase);
                Update_Cortex_App_Call_CallView_M_MicGlyph_728656200(phase);
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallToggleButton_IsActive(obj101, obj);
                }
            }
            private void Update_ViewModel_MicTip(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj101, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_SideMic(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj101, obj, null);
                }
            }
            private void Update_ViewModel_MicStateText(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_ItemStatus(obj101, obj, null);
                }
            }
            private void Update_ViewModel_OffersDevices(global::System.Boolean obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    Update_ViewModel_OffersDevices_Cast_OffersDevices_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_OffersDevices_Cast_OffersDevices_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj102, obj);
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_ChooseDevices(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj102, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj102, obj, null);
                }
            }
            private void Update_ViewModel_ToggleSoundCommand(global::Cortex.App.Shared.RelayCommand obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj103, obj, null);
                }
            }
            private void Update_ViewModel_SoundButtonActive(global::System.Boolean obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallToggleButton_IsActive(obj103, obj);
                }
            }
            private void Update_ViewModel_SoundHeld(global::System.Boolean obj, global::System.Int32 phase)
            {
                Update_Cortex_App_Call_CallView_M_HeldOpacity_644819079(phase);
            }
            private void Update_Cortex_App_Call_CallView_M_HeldOpacity_644819079(global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_HeldOpacity_644819079"] = Invoke_Cortex_App_Call_CallView_M_HeldOpacity_644819079;
                }
            }
            private void Update_ViewModel_SoundTip(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj103, obj, null);
                }
            }
            private void Update_ViewModel_SoundName(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj103, obj, null);
                }
            }
            private void Update_ViewModel_SoundStateText(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_ItemStatus(obj103, obj, null);
                }
            }
            private void Update_ViewModel_IsOutputMuted(global::System.Boolean obj, global::System.Int32 phase)
            {
                Update_Cortex_App_Call_CallView_M_SideInk_174465525(phase);
                Update_Cortex_App_Call_CallView_M_SoundGlyph_174465525(phase);
            }
            private void Update_Cortex_App_Call_CallView_M_SideInk_174465525(global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_SideInk_174465525"] = Invoke_Cortex_App_Call_CallView_M_SideInk_174465525;
                }
            }
            private void Update_Cortex_App_Call_CallView_M_SoundGlyph_174465525(global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_SoundGlyph_174465525"] = Invoke_Cortex_App_Call_CallView_M_SoundGlyph_174465525;
                }
            }
            private void Update_Cortex_App_Shared_Glyphs_Headset(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj105, obj, null);
                }
            }
            private void Update_Cortex_App_Call_CallView_M_SideInk_728656200(global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_SideInk_728656200"] = Invoke_Cortex_App_Call_CallView_M_SideInk_728656200;
                }
            }
            private void Update_Cortex_App_Call_CallView_M_MicGlyph_728656200(global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Call_CallView_M_MicGlyph_728656200"] = Invoke_Cortex_App_Call_CallView_M_MicGlyph_728656200;
                }
            }
            private void Update_Cortex_App_Call_CallControlRow_CopyTranscript(global::System.String obj, global::System.Int32 phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_CallCopyButton_Label(obj109, obj, null);
                    global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj109, obj, null);
                }
            }
        }
    }
}

#pragma warning disable 1591

namespace Cortex.App.Pages.Notes
{
    /// <summary>
    /// NoteDetailView.
    /// </summary>
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IUIElementOverrides")]
    public sealed partial class NoteDetailView : global::Microsoft.UI.Xaml.Controls.UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Markup.IComponentConnector")]
        private partial class NoteDetailView_obj1_Bindings :
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            INoteDetailView_Bindings
        {
            private void Update_ViewModel(global::Cortex.App.Pages.Notes.NoteDetailViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null)
                {
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_BackCommand(obj.BackCommand, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_IsEditing(obj.IsEditing, phase);
                        this.Update_ViewModel_ActionError(obj.ActionError, phase);
                        this.Update_ViewModel_HasActionError(obj.HasActionError, phase);
                        this.Update_ViewModel_IsLoading(obj.IsLoading, phase);
                        this.Update_ViewModel_HasError(obj.HasError, phase);
                        this.Update_ViewModel_HasDetail(obj.HasDetail, phase);
                        this.Update_ViewModel_IsNotesTab(obj.IsNotesTab, phase);
                        this.Update_ViewModel_IsTranscriptTab(obj.IsTranscriptTab, phase);
                        this.Update_ViewModel_HasTranscript(obj.HasTranscript, phase);
                        this.Update_ViewModel_NoTurnMatchesLine(obj.NoTurnMatchesLine, phase);
                        this.Update_ViewModel_NoTurnMatches(obj.NoTurnMatches, phase);
                        this.Update_ViewModel_VisibleTurns(obj.VisibleTurns, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_SearchTranscriptLabel(obj.SearchTranscriptLabel, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_TranscriptQuery(obj.TranscriptQuery, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_SpeakersLabel(obj.SpeakersLabel, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Speakers(obj.Speakers, phase);
                        this.Update_ViewModel_UsesServer(obj.UsesServer, phase);
                        this.Update_ViewModel_People(obj.People, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_IsLocal(obj.IsLocal, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_IsFinishing(obj.IsFinishing, phase);
                        this.Update_ViewModel_LocalNotice(obj.LocalNotice, phase);
                        this.Update_ViewModel_HasLocalNotice(obj.HasLocalNotice, phase);
                        this.Update_ViewModel_HasSummary(obj.HasSummary, phase);
                        this.Update_ViewModel_HasCast(obj.HasCast, phase);
                        this.Update_ViewModel_HasKeyPoints(obj.HasKeyPoints, phase);
                        this.Update_ViewModel_HasSteps(obj.HasSteps, phase);
                        this.Update_ViewModel_HasActionItems(obj.HasActionItems, phase);
                        this.Update_ViewModel_HasDecisionsOrQuestions(obj.HasDecisionsOrQuestions, phase);
                        this.Update_ViewModel_HasDecisions(obj.HasDecisions, phase);
                        this.Update_ViewModel_HasOpenQuestions(obj.HasOpenQuestions, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_OpenQuestionsHeader(obj.OpenQuestionsHeader, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_OpenQuestions(obj.OpenQuestions, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_DecisionsHeader(obj.DecisionsHeader, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Decisions(obj.Decisions, phase);
                        this.Update_ViewModel_ActionRows(obj.ActionRows, phase);
                        this.Update_ViewModel_ShowsDue(obj.ShowsDue, phase);
                        this.Update_ViewModel_ShowsSaidAt(obj.ShowsSaidAt, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_ItemLabel(obj.ItemLabel, phase);
                        this.Update_ViewModel_OwnerLabel(obj.OwnerLabel, phase);
                        this.Update_ViewModel_DueLabel(obj.DueLabel, phase);
                        this.Update_ViewModel_SaidAtLabel(obj.SaidAtLabel, phase);
                        this.Update_ViewModel_ActionItemsLabel(obj.ActionItemsLabel, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_ActionItemsCount(obj.ActionItemsCount, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_StepsHeader(obj.StepsHeader, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Steps(obj.Steps, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_KeyPointsHeader(obj.KeyPointsHeader, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_KeyPoints(obj.KeyPoints, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_CastHeader(obj.CastHeader, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Cast(obj.Cast, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_SummaryHeader(obj.SummaryHeader, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Summary(obj.Summary, phase);
                        this.Update_ViewModel_HasPeople(obj.HasPeople, phase);
                        this.Update_ViewModel_FinishingLine(obj.FinishingLine, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_NotesTabLabel(obj.NotesTabLabel, phase);
                        this.Update_ViewModel_TranscriptTabLabel(obj.TranscriptTabLabel, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_TranscriptTabDetail(obj.TranscriptTabDetail, phase);
                        this.Update_ViewModel_NotesTabDetail(obj.NotesTabDetail, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_LoadError(obj.LoadError, phase);
                        this.Update_ViewModel_RetryCommand(obj.RetryCommand, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_EditPrompt(obj.EditPrompt, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_SaveLabel(obj.SaveLabel, phase);
                        this.Update_ViewModel_SaveEditCommand(obj.SaveEditCommand, phase);
                        this.Update_ViewModel_CancelLabel(obj.CancelLabel, phase);
                        this.Update_ViewModel_CancelEditCommand(obj.CancelEditCommand, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Draft(obj.Draft, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_BackToCortexLabel(obj.BackToCortexLabel, phase);
                        this.Update_ViewModel_BackToCortexCommand(obj.BackToCortexCommand, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_CanGoBackToCortex(obj.CanGoBackToCortex, phase);
                        this.Update_ViewModel_CopyLabel(obj.CopyLabel, phase);
                        this.Update_ViewModel_ShowsPrimaryCopy(obj.ShowsPrimaryCopy, phase);
                        this.Update_ViewModel_ShowsOutlineCopy(obj.ShowsOutlineCopy, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_ExportLabel(obj.ExportLabel, phase);
                        this.Update_ViewModel_ShowInFolderLabel(obj.ShowInFolderLabel, phase);
                        this.Update_ViewModel_ShowInFolderCommand(obj.ShowInFolderCommand, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_CanShowInFolder(obj.CanShowInFolder, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_MoreLabel(obj.MoreLabel, phase);
                        this.Update_ViewModel_RenameLabel(obj.RenameLabel, phase);
                        this.Update_ViewModel_RenameCommand(obj.RenameCommand, phase);
                        this.Update_ViewModel_DeleteLabel(obj.DeleteLabel, phase);
                        this.Update_ViewModel_DeleteCommand(obj.DeleteCommand, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Eyebrow(obj.Eyebrow, phase);
                        this.Update_ViewModel_Title(obj.Title, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_BackLabel(obj.BackLabel, phase);
                    }
                }
            }
            private void Update_ViewModel_BackCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj16, obj, null);
                }
            }
            private void Update_Cortex_App_Theme_StudioLook_OutsideStudio(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj16, obj);
                }
            }
            private void Update_ViewModel_IsEditing(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_IsEditing_Cast_IsEditing_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_IsEditing_Cast_IsEditing_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj17, obj);
                }
            }
            private void Update_ViewModel_ActionError(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj18, obj, null);
                }
            }
            private void Update_ViewModel_HasActionError(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasActionError_Cast_HasActionError_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasActionError_Cast_HasActionError_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj18, obj);
                }
            }
            private void Update_ViewModel_IsLoading(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_IsLoading_Cast_IsLoading_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_IsLoading_Cast_IsLoading_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj19, obj);
                }
            }
            private void Update_ViewModel_HasError(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasError_Cast_HasError_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasError_Cast_HasError_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj20, obj);
                }
            }
            private void Update_ViewModel_HasDetail(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasDetail_Cast_HasDetail_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasDetail_Cast_HasDetail_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj21, obj);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj123, obj);
                }
            }
            private void Update_ViewModel_IsNotesTab(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_IsNotesTab_Cast_IsNotesTab_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj108, obj, null);
                }
            }
            private void Update_ViewModel_IsNotesTab_Cast_IsNotesTab_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj22, obj);
                }
            }
            private void Update_ViewModel_IsTranscriptTab(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_IsTranscriptTab_Cast_IsTranscriptTab_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj109, obj, null);
                }
            }
            private void Update_ViewModel_IsTranscriptTab_Cast_IsTranscriptTab_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj23, obj);
                }
            }
            private void Update_ViewModel_HasTranscript(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasTranscript_Cast_HasTranscript_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasTranscript_Cast_HasTranscript_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj24, obj);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj25, obj);
                }
            }
            private void Update_ViewModel_NoTurnMatchesLine(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj26, obj, null);
                }
            }
            private void Update_ViewModel_NoTurnMatches(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_NoTurnMatches_Cast_NoTurnMatches_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_NoTurnMatches_Cast_NoTurnMatches_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj26, obj);
                }
            }
            private void Update_ViewModel_VisibleTurns(global::System.Collections.Generic.IReadOnlyList<global::Cortex.App.Pages.Notes.NoteTurn> obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj27, obj, null);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NotesGlyphs_Search(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj33, obj, null);
                }
            }
            private void Update_ViewModel_SearchTranscriptLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_PlaceholderText(this.obj34, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj34, obj, null);
                }
            }
            private void Update_ViewModel_TranscriptQuery(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj34, obj, null);
                }
            }
            private void Update_ViewModel_SpeakersLabel(string obj, int phase)
            {
                if(obj != default(string))
                {
                    this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263(int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263"] = new global::Cortex.App.Pages.Notes.NoteDetailView.NoteDetailView_obj1_Bindings.InvokeFunctionDelegate(this.Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_162519263);
                }
            }
            private void Update_ViewModel_Speakers(global::System.Collections.Generic.IReadOnlyList<global::Cortex.App.Pages.Notes.NoteSpeaker> obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj36, obj, null);
                }
            }
            private void Update_ViewModel_UsesServer(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_UsesServer_Cast_UsesServer_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_UsesServer_Cast_UsesServer_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj36, obj);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj125, obj);
                }
            }
            private void Update_ViewModel_People(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj37, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj106, obj, null);
                }
            }
            private void Update_ViewModel_IsLocal(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_IsLocal_Cast_IsLocal_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_IsLocal_Cast_IsLocal_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj37, obj);
                }
            }
            private void Update_ViewModel_IsFinishing(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_IsFinishing_Cast_IsFinishing_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_IsFinishing_Cast_IsFinishing_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj42, obj);
                }
            }
            private void Update_ViewModel_LocalNotice(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj43, obj, null);
                }
            }
            private void Update_ViewModel_HasLocalNotice(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasLocalNotice_Cast_HasLocalNotice_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasLocalNotice_Cast_HasLocalNotice_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj43, obj);
                }
            }
            private void Update_ViewModel_HasSummary(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasSummary_Cast_HasSummary_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasSummary_Cast_HasSummary_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj44, obj);
                }
            }
            private void Update_ViewModel_HasCast(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasCast_Cast_HasCast_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasCast_Cast_HasCast_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj45, obj);
                }
            }
            private void Update_ViewModel_HasKeyPoints(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasKeyPoints_Cast_HasKeyPoints_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasKeyPoints_Cast_HasKeyPoints_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj46, obj);
                }
            }
            private void Update_ViewModel_HasSteps(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasSteps_Cast_HasSteps_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasSteps_Cast_HasSteps_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj47, obj);
                }
            }
            private void Update_ViewModel_HasActionItems(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasActionItems_Cast_HasActionItems_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasActionItems_Cast_HasActionItems_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj48, obj);
                }
            }
            private void Update_ViewModel_HasDecisionsOrQuestions(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasDecisionsOrQuestions_Cast_HasDecisionsOrQuestions_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_HasDecisionsOrQuestions_Cast_HasDecisionsOrQuestions_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj49, obj);
                }
            }
            private void Update_ViewModel_HasDecisions(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasDecisions_Cast_HasDecisions_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_SecondColumn_4019073638(phase);
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_4019073638(phase);
            }
            private void Update_ViewModel_HasDecisions_Cast_HasDecisions_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj50, obj);
                }
            }
            private void Update_ViewModel_HasOpenQuestions(bool obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_HasOpenQuestions_Cast_HasOpenQuestions_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                this.Update_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_862970260(phase);
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_862970260(int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_862970260"] = new global::Cortex.App.Pages.Notes.NoteDetailView.NoteDetailView_obj1_Bindings.InvokeFunctionDelegate(this.Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_862970260);
                }
            }
            private void Update_ViewModel_HasOpenQuestions_Cast_HasOpenQuestions_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj51, obj);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_SecondColumn_4019073638(int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_SecondColumn_4019073638"] = new global::Cortex.App.Pages.Notes.NoteDetailView.NoteDetailView_obj1_Bindings.InvokeFunctionDelegate(this.Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_SecondColumn_4019073638);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_4019073638(int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_4019073638"] = new global::Cortex.App.Pages.Notes.NoteDetailView.NoteDetailView_obj1_Bindings.InvokeFunctionDelegate(this.Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_ColumnsSpanned_4019073638);
                }
            }
        }
    }
}

#pragma warning restore 1591

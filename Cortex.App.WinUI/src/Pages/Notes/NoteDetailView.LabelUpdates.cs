/*
 * Pushes view-model values onto the note detail view's controls and writes user edits back to the
 * view model. Each Update_ViewModel_ method takes one property value and a phase bit mask and
 * tests the mask. If the test passes, it does one of three things: calls a XamlBindingSetters
 * setter on a fixed element field (objNN), maps a bool to Visible or Collapsed and hands that on,
 * or stores an Invoke_ delegate in PendingFunctionBindings under a fixed string key. Headers,
 * labels and commands react only to phase bits 31 and 0, while lists, flags and most text also
 * react to bit 30. The UpdateTwoWay_ methods copy control text and checked state into
 * dataRoot.ViewModel, and a nested tracking class holds the bindings object only weakly.
 */
#pragma warning disable 1591
using System;
using Microsoft.UI.Xaml.Controls;
namespace Cortex.App.Pages.Notes
{
    public sealed partial class NoteDetailView : UserControl,
    global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class NoteDetailView_obj1_Bindings: global::Microsoft.UI.Xaml.Markup.IComponentConnector, INoteDetailView_Bindings
        {
            /// <summary>
            /// A null header registers nothing and returns at once, so the phase mask is only
            /// tested when there is a string; every header and label below that feeds a function
            /// binding uses this same null gate.
            /// </summary>
            private void Update_ViewModel_OpenQuestionsHeader(string obj, int phase)
            {
                if (obj != null)
                {
                    // The value itself is not passed on; only the phase goes forward, so the
                    // registered delegate has to obtain its input on its own when it later runs.
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_45042983(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_45042983(int phase)
            {
                // The mask is bit 31 plus bit 0. For example, phase = 1 << 30 gives (1 << 30) &
                // ((1 << 31) | 1) = 0 and nothing is registered, while phase = 1 or phase = 1 <<
                // 31 passes.
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    // Assigning through the indexer with a fixed key stores one entry per
                    // function. Repeated updates in the same pass set that entry again instead of
                    // queuing a second delegate.
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_45042983"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_45042983;
                }
            }
            /// <summary>
            /// Unlike the header, the list has no null check. A null list reaches the ItemsSource
            /// setter unchanged, and bit 30 is also accepted here.
            /// </summary>
            private void Update_ViewModel_OpenQuestions(global::System.Collections.Generic.IReadOnlyList<NoteLine> obj, int phase)
            {
                // Passing any of bits 30, 31 or 0 is enough. For example, phase = 1 << 30 updates
                // this list even though the same phase skips the headers.
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    // The third argument to every setter call is null.
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj53, obj, null);
                }
            }
            /// <summary>
            /// Same null gate as the open-questions header, with a different registered function
            /// key.
            /// </summary>
            private void Update_ViewModel_DecisionsHeader(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1243616437(phase);
                }
            }
            /// <summary>
            /// Only bits 31 and 0 register this delegate, matching the other header registrations.
            /// </summary>
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1243616437(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1243616437"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1243616437;
                }
            }
            /// <summary>
            /// Decisions and open questions are both IReadOnlyList&lt;NoteLine&gt;, but each goes
            /// to its own items control (obj60 here, obj53 there).
            /// </summary>
            private void Update_ViewModel_Decisions(global::System.Collections.Generic.IReadOnlyList<NoteLine> obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj60, obj, null);
                }
            }
            /// <summary>
            /// Action rows are a NoteActionRow list bound to obj66, and they refresh on bits 30, 31
            /// or 0.
            /// </summary>
            private void Update_ViewModel_ActionRows(global::System.Collections.Generic.IReadOnlyList<NoteActionRow> obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj66, obj, null);
                }
            }
            /// <summary>
            /// Two effects hang on this flag: the element's visibility and a width function
            /// binding.
            /// </summary>
            private void Update_ViewModel_ShowsDue(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    // true maps to Visibility.Visible and false to Visibility.Collapsed, so a
                    // hidden due field takes no layout space. The converted value goes through the
                    // cast method, which tests the same mask again before setting obj83.
                    Update_ViewModel_ShowsDue_Cast_ShowsDue_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
                // This call sits outside the mask test, but the registration method checks the
                // same three bits itself. A phase that fails here therefore registers nothing
                // there either.
                Update_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_3301277529(phase);
            }
            /// <summary>
            /// Unlike the header registrations, this width registration also accepts bit 30, so a
            /// phase of 1 &lt;&lt; 30 still queues it.
            /// </summary>
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_3301277529(int phase)
            {
                if ((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_3301277529"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_DueWidth_3301277529;
                }
            }
            /// <summary>
            /// Built the same way as ShowsDue: visibility of obj84 first, then the said-at width
            /// function registration, which is again gated by its own mask.
            /// </summary>
            private void Update_ViewModel_ShowsSaidAt(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    Update_ViewModel_ShowsSaidAt_Cast_ShowsSaidAt_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
                // Runs even when the outer test fails; the inner mask check is what keeps it from
                // registering in that case.
                Update_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_273441535(phase);
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_273441535(int phase)
            {
                if ((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_273441535"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_SaidAtWidth_273441535;
                }
            }
            /// <summary>
            /// A null item label skips registration entirely, so no delegate is queued for that
            /// pass.
            /// </summary>
            private void Update_ViewModel_ItemLabel(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2094927580(phase);
                }
            }
            /// <summary>
            /// Bits 31 and 0 only, so a phase of 1 &lt;&lt; 30 leaves this label's function
            /// unregistered.
            /// </summary>
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2094927580(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2094927580"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2094927580;
                }
            }
            /// <summary>
            /// Owner label follows the same null-then-mask sequence before queuing its function
            /// binding.
            /// </summary>
            private void Update_ViewModel_OwnerLabel(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_4107497018(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_4107497018(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_4107497018"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_4107497018;
                }
            }
            /// <summary>
            /// A null due label stops here. The due field's visibility is still driven separately
            /// by ShowsDue.
            /// </summary>
            private void Update_ViewModel_DueLabel(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2973578291(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2973578291(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2973578291"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_2973578291;
                }
            }
            /// <summary>
            /// Receives the Visibility already chosen from ShowsDue and writes it to obj83 when the
            /// mask allows.
            /// </summary>
            private void Update_ViewModel_ShowsDue_Cast_ShowsDue_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj83, obj);
                }
            }
            /// <summary>
            /// The said-at label's function binding is only queued for a non-null string.
            /// </summary>
            private void Update_ViewModel_SaidAtLabel(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_752713617(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_752713617(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_752713617"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_752713617;
                }
            }
            /// <summary>
            /// Visibility for obj84, the element whose shown state follows ShowsSaidAt.
            /// </summary>
            private void Update_ViewModel_ShowsSaidAt_Cast_ShowsSaidAt_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj84, obj);
                }
            }
            /// <summary>
            /// The action-items label goes through a function binding, while the count beside it is
            /// set directly as text.
            /// </summary>
            private void Update_ViewModel_ActionItemsLabel(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_3081302119(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_3081302119(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_3081302119"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_3081302119;
                }
            }
            /// <summary>
            /// The count arrives already as a string and is written straight to obj86 with no null
            /// check, so a null count is handed to the setter as is.
            /// </summary>
            private void Update_ViewModel_ActionItemsCount(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj86, obj, null);
                }
            }
            /// <summary>
            /// Steps header registration is skipped on null, as with the other headers.
            /// </summary>
            private void Update_ViewModel_StepsHeader(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_677616803(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_677616803(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_677616803"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_677616803;
                }
            }
            /// <summary>
            /// Step rows are a NoteStep list bound to obj88's ItemsSource.
            /// </summary>
            private void Update_ViewModel_Steps(global::System.Collections.Generic.IReadOnlyList<NoteStep> obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj88, obj, null);
                }
            }
            /// <summary>
            /// The key-points header is gated on null before its function binding is queued.
            /// </summary>
            private void Update_ViewModel_KeyPointsHeader(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_603670514(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_603670514(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_603670514"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_603670514;
                }
            }
            /// <summary>
            /// Key points share the NoteLine item type with decisions and open questions but fill
            /// obj94.
            /// </summary>
            private void Update_ViewModel_KeyPoints(global::System.Collections.Generic.IReadOnlyList<NoteLine> obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj94, obj, null);
                }
            }
            /// <summary>
            /// The cast header is null-gated like the others.
            /// </summary>
            private void Update_ViewModel_CastHeader(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1633074391(phase);
                }
            }
            private void Update_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1633074391(int phase)
            {
                if ((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1633074391"] =  Invoke_Cortex_App_Pages_Notes_NoteDetailView_M_Upper_1633074391;
                }
            }
            /// <summary>
            /// Cast rows are NoteCastRow items bound to obj99.
            /// </summary>
            private void Update_ViewModel_Cast(global::System.Collections.Generic.IReadOnlyList<NoteCastRow> obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj99, obj, null);
                }
            }
            /// <summary>
            /// This header is set directly on obj104 instead of through a function binding, and it
            /// has no null gate. It still ignores bit 30, like the other headers.
            /// </summary>
            private void Update_ViewModel_SummaryHeader(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj104, obj, null);
                }
            }
            /// <summary>
            /// The summary text reacts to bits 30, 31 and 0, unlike its header, so a phase of 1
            /// &lt;&lt; 30 refreshes the summary but not the header.
            /// </summary>
            private void Update_ViewModel_Summary(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj105, obj, null);
                }
            }
            /// <summary>
            /// The flag only controls visibility: true shows obj106 and false collapses it.
            /// </summary>
            private void Update_ViewModel_HasPeople(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    Update_ViewModel_HasPeople_Cast_HasPeople_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
            }
            /// <summary>
            /// Writes the chosen Visibility to obj106 under the same three-bit mask as the flag.
            /// </summary>
            private void Update_ViewModel_HasPeople_Cast_HasPeople_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj106, obj);
                }
            }
            /// <summary>
            /// The finishing line is plain text on obj107 with no conversion.
            /// </summary>
            private void Update_ViewModel_FinishingLine(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj107, obj, null);
                }
            }
            /// <summary>
            /// One label feeds two elements: the accessible name of obj108 and the visible text of
            /// obj112. Both change together, and only on bits 31 and 0.
            /// </summary>
            private void Update_ViewModel_NotesTabLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj108, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj112, obj, null);
                }
            }
            /// <summary>
            /// Transcript tab label mirrors the notes tab label: the accessible name goes on obj109
            /// and the text on obj110.
            /// </summary>
            private void Update_ViewModel_TranscriptTabLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj109, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj110, obj, null);
                }
            }
            /// <summary>
            /// Tab detail text also accepts bit 30, unlike the tab labels.
            /// </summary>
            private void Update_ViewModel_TranscriptTabDetail(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj111, obj, null);
                }
            }
            private void Update_ViewModel_NotesTabDetail(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj113, obj, null);
                }
            }
            /// <summary>
            /// The load error reaches obj114 only on bits 31 or 0, so a phase of 1 &lt;&lt; 30
            /// leaves the shown error text as it was.
            /// </summary>
            private void Update_ViewModel_LoadError(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj114, obj, null);
                }
            }
            /// <summary>
            /// The Retry text comes from DetailsText rather than the view model and becomes the
            /// Content of obj115, the same element that takes RetryCommand below.
            /// </summary>
            private void Update_Cortex_App_Pages_Details_DetailsText_Retry(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj115, obj, null);
                }
            }
            /// <summary>
            /// Sets the command on obj115. Content and command are separate updates, so each
            /// refreshes on its own.
            /// </summary>
            private void Update_ViewModel_RetryCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj115, obj, null);
                }
            }
            /// <summary>
            /// The edit prompt is written in two places: as text on obj116, and as the accessible
            /// name of obj119, the box whose Text is Draft.
            /// </summary>
            private void Update_ViewModel_EditPrompt(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj116, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj119, obj, null);
                }
            }
            /// <summary>
            /// Save label and SaveEditCommand both target obj117, one as Content and one as
            /// Command.
            /// </summary>
            private void Update_ViewModel_SaveLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj117, obj, null);
                }
            }
            private void Update_ViewModel_SaveEditCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj117, obj, null);
                }
            }
            /// <summary>
            /// Cancel label and CancelEditCommand both target obj118.
            /// </summary>
            private void Update_ViewModel_CancelLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj118, obj, null);
                }
            }
            private void Update_ViewModel_CancelEditCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj118, obj, null);
                }
            }
            /// <summary>
            /// Draft flows into obj119 here, and UpdateTwoWay_119_Text carries edits from obj119
            /// back into Draft.
            /// </summary>
            private void Update_ViewModel_Draft(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj119, obj, null);
                }
            }
            /// <summary>
            /// One label sets both the visible content and the accessible name of obj120, so the
            /// two stay the same text.
            /// </summary>
            private void Update_ViewModel_BackToCortexLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj120, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj120, obj, null);
                }
            }
            /// <summary>
            /// obj120 also receives its command here and its visibility from CanGoBackToCortex,
            /// which makes four bound properties on one element.
            /// </summary>
            private void Update_ViewModel_BackToCortexCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj120, obj, null);
                }
            }
            /// <summary>
            /// false collapses the back-to-cortex element, obj120, and true makes it visible.
            /// </summary>
            private void Update_ViewModel_CanGoBackToCortex(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    Update_ViewModel_CanGoBackToCortex_Cast_CanGoBackToCortex_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
            }
            private void Update_ViewModel_CanGoBackToCortex_Cast_CanGoBackToCortex_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj120, obj);
                }
            }
            /// <summary>
            /// The same copy label becomes the Content of both obj121 and obj122. Which one shows
            /// is decided separately by ShowsPrimaryCopy and ShowsOutlineCopy.
            /// </summary>
            private void Update_ViewModel_CopyLabel(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj121, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj122, obj, null);
                }
            }
            /// <summary>
            /// Controls obj121 only; obj122 has its own flag, so both, one or neither copy element
            /// can be visible.
            /// </summary>
            private void Update_ViewModel_ShowsPrimaryCopy(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    Update_ViewModel_ShowsPrimaryCopy_Cast_ShowsPrimaryCopy_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
            }
            private void Update_ViewModel_ShowsPrimaryCopy_Cast_ShowsPrimaryCopy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj121, obj);
                }
            }
            /// <summary>
            /// The outline flag drives obj122's visibility, independent of the primary copy flag.
            /// </summary>
            private void Update_ViewModel_ShowsOutlineCopy(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    Update_ViewModel_ShowsOutlineCopy_Cast_ShowsOutlineCopy_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
            }
            private void Update_ViewModel_ShowsOutlineCopy_Cast_ShowsOutlineCopy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj122, obj);
                }
            }
            /// <summary>
            /// The export label sets both Content and accessible name on obj123.
            /// </summary>
            private void Update_ViewModel_ExportLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj123, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj123, obj, null);
                }
            }
            /// <summary>
            /// The show-in-folder element, obj124, takes its label, accessible name, command and
            /// visibility from four separate updates.
            /// </summary>
            private void Update_ViewModel_ShowInFolderLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj124, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj124, obj, null);
                }
            }
            private void Update_ViewModel_ShowInFolderCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj124, obj, null);
                }
            }
            /// <summary>
            /// When CanShowInFolder is false, obj124 is collapsed even though its label and command
            /// are still set.
            /// </summary>
            private void Update_ViewModel_CanShowInFolder(bool obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    Update_ViewModel_CanShowInFolder_Cast_CanShowInFolder_To_Visibility( (obj) ? (global::Microsoft.UI.Xaml.Visibility.Visible) : (global::Microsoft.UI.Xaml.Visibility.Collapsed), phase);
                }
            }
            private void Update_ViewModel_CanShowInFolder_Cast_CanShowInFolder_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj124, obj);
                }
            }
            /// <summary>
            /// The more label is used as both the accessible name and the tooltip of obj125.
            /// </summary>
            private void Update_ViewModel_MoreLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj125, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj125, obj, null);
                }
            }
            /// <summary>
            /// The rename menu item obj126 gets its text here and RenameCommand in the next method.
            /// </summary>
            private void Update_ViewModel_RenameLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Text(obj126, obj, null);
                }
            }
            private void Update_ViewModel_RenameCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Command(obj126, obj, null);
                }
            }
            /// <summary>
            /// The delete menu item obj127 gets its text here and DeleteCommand in the next method.
            /// </summary>
            private void Update_ViewModel_DeleteLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Text(obj127, obj, null);
                }
            }
            private void Update_ViewModel_DeleteCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Command(obj127, obj, null);
                }
            }
            /// <summary>
            /// Eyebrow and Title are plain text that also refresh on bit 30.
            /// </summary>
            private void Update_ViewModel_Eyebrow(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj128, obj, null);
                }
            }
            private void Update_ViewModel_Title(string obj, int phase)
            {
                if((phase & ((1 << 30) | (1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj129, obj, null);
                }
            }
            /// <summary>
            /// The back label is written to obj130 only on bits 31 or 0.
            /// </summary>
            private void Update_ViewModel_BackLabel(string obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj130, obj, null);
                }
            }
            /// <summary>
            /// Copies obj34's text into TranscriptQuery. Nothing is written until initialized is
            /// true and both dataRoot and its ViewModel exist; otherwise the edit is dropped.
            /// </summary>
            private void UpdateTwoWay_34_Text()
            {
                if (initialized && dataRoot != null && (dataRoot.ViewModel) != null)
                {
                    (dataRoot.ViewModel).TranscriptQuery = obj34.Text;
                }
            }
            /// <summary>
            /// Writes obj108's checked state to IsNotesTab. IsChecked is a nullable bool and .Value
            /// is read, so this relies on it holding true or false, because
            /// Nullable&lt;bool&gt;.Value throws when empty.
            /// </summary>
            private void UpdateTwoWay_108_IsChecked()
            {
                if (initialized && dataRoot != null && (dataRoot.ViewModel) != null)
                {
                    (dataRoot.ViewModel).IsNotesTab = obj108.IsChecked.Value;
                }
            }
            /// <summary>
            /// Same guard and same reliance on a non-null IsChecked, writing obj109's state to
            /// IsTranscriptTab.
            /// </summary>
            private void UpdateTwoWay_109_IsChecked()
            {
                if (initialized && dataRoot != null && (dataRoot.ViewModel) != null)
                {
                    (dataRoot.ViewModel).IsTranscriptTab = obj109.IsChecked.Value;
                }
            }
            /// <summary>
            /// Closes the loop with Update_ViewModel_Draft: text typed into obj119 is stored in
            /// Draft under the same initialized and non-null guard.
            /// </summary>
            private void UpdateTwoWay_119_Text()
            {
                if (initialized && dataRoot != null && (dataRoot.ViewModel) != null)
                {
                    (dataRoot.ViewModel).Draft = obj119.Text;
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", "3.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private partial class NoteDetailView_obj1_BindingsTracking
            {
                /// <summary>
                /// A WeakReference, so this tracker does not keep the bindings object alive by
                /// itself.
                /// </summary>
                global::System.WeakReference<NoteDetailView_obj1_Bindings> weakRefToBindingObj; 
                NoteDetailViewModel cache_ViewModel = default;
                /// <summary>
                /// Only wraps the bindings object weakly; no listeners are attached here.
                /// </summary>
                public NoteDetailView_obj1_BindingsTracking(NoteDetailView_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<NoteDetailView_obj1_Bindings>(obj);
                }
                /// <summary>
                /// Returns the bindings object, or null once it has been collected. On the first
                /// null result it also releases listeners.
                /// </summary>
                public NoteDetailView_obj1_Bindings TryGetBindingObject()
                {
                    global::Cortex.App.Pages.Notes.NoteDetailView.NoteDetailView_obj1_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            // Clearing the reference makes later calls skip TryGetTarget and
                            // return null right away, so listener release happens once.
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }
                public void ReleaseAllListeners()
                {
                    // Listener release is done by handing null as the view model to
                    // UpdateChildListeners_ViewModel.
                    UpdateChildListeners_ViewModel(null);
                }
            }
        }
    }
}

#pragma warning restore 1591

/*
 * Pushes values from the view model and from static text and glyph members onto elements of the
 * call view, one property at a time. Methods that receive a value and a phase mask check the mask,
 * then hand the value to a XamlBindingSetters call for a fixed element field, such as a tooltip,
 * screen-reader name, help text, text, content, command or visibility. A bool reaches an element
 * in two steps: one method turns it into Visible or Collapsed, and a matching _Cast_ method
 * applies that Visibility. Values that come from CallView functions are not set here; a delegate
 * is stored in PendingFunctionBindings under a fixed key instead. Several elements take different
 * properties from different methods, so an element's shown text, tooltip and spoken name can each
 * come from a separate source.
 */
using System;
using Cortex.App.Island;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core;

namespace Cortex.App.Call;

public sealed partial class CallView : global::Microsoft.UI.Xaml.Controls.UserControl
{
    private partial class CallView_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, ICallView_Bindings
    {
        /// <summary>
        /// Applies an already converted Visibility to obj173. The test passes when phase has any
        /// bit in common with NOT_PHASED, DATA_CHANGED or 1 &lt;&lt; 0; otherwise the call does
        /// nothing and obj173 keeps its last Visibility.
        /// </summary>
        private void Update_ViewModel_TalkPillShown_Cast_TalkPillShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj173, obj);
            }
        }
        /// <summary>
        /// One string feeds three properties: the tooltip on obj174 and the automation Name on
        /// obj209 and obj213. A single change to TranslateTip therefore updates the hover text and
        /// two screen-reader names together, and none of them can be set separately here.
        /// </summary>
        private void Update_ViewModel_TranslateTip(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj174, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj209, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj213, obj, null);
            }
        }

        /// <summary>
        /// Worked case: true becomes Visible and false becomes Collapsed, which takes obj174 out of
        /// layout rather than leaving an empty gap. The same mask is tested here and again in the
        /// Cast method, and phase is passed on unchanged, so both tests give the same result.
        /// </summary>
        private void Update_ViewModel_TranslatePillShown(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_TranslatePillShown_Cast_TranslatePillShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// obj174 also takes its tooltip from TranslateTip; collapsing it here leaves that tooltip
        /// value in place, ready for when the element is shown again.
        /// </summary>
        private void Update_ViewModel_TranslatePillShown_Cast_TranslatePillShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj174, obj);
            }
        }
        /// <summary>
        /// The value comes from a static text member, so the mask leaves out DATA_CHANGED; only
        /// NOT_PHASED or bit 0 in phase lets it through. The same string becomes the tooltip of
        /// obj175 and the help text of obj202.
        /// </summary>
        private void Update_Cortex_App_Call_DesktopModeText_NoAsking(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj175, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(obj202, obj, null);
            }
        }

        /// <summary>
        /// Converts DesktopPillShown for obj175, which also carries the static tooltip set from
        /// DesktopModeText_NoAsking.
        /// </summary>
        private void Update_ViewModel_DesktopPillShown(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_DesktopPillShown_Cast_DesktopPillShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Writes only Visibility; obj175's tooltip is set by a different method and is not touched
        /// here.
        /// </summary>
        private void Update_ViewModel_DesktopPillShown_Cast_DesktopPillShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj175, obj);
            }
        }
        /// <summary>
        /// Converts CodingModeShown: true shows obj176 and false collapses it.
        /// </summary>
        private void Update_ViewModel_CodingModeShown(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_CodingModeShown_Cast_CodingModeShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// obj176 gets no other property in this class, so this is its only update path here.
        /// </summary>
        private void Update_ViewModel_CodingModeShown_Cast_CodingModeShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj176, obj);
            }
        }
        /// <summary>
        /// The capture line becomes the tooltip of obj177 and the automation Name of obj188.
        /// obj188's visible text comes from CaptureMode instead, so what a screen reader announces
        /// and what is shown can differ.
        /// </summary>
        private void Update_ViewModel_CaptureLine(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj177, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj188, obj, null);
            }
        }
        /// <summary>
        /// Converts DictationPillShown for obj177, the element whose tooltip CaptureLine sets.
        /// </summary>
        private void Update_ViewModel_DictationPillShown(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_DictationPillShown_Cast_DictationPillShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Applies the Visibility to obj177 without changing its tooltip.
        /// </summary>
        private void Update_ViewModel_DictationPillShown_Cast_DictationPillShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj177, obj);
            }
        }
        /// <summary>
        /// After the gated visibility step, the title glyph updater is called whether or not that
        /// test passed, and it receives only phase. The bool itself is not forwarded, so the title
        /// glyph's function has to read its own inputs.
        /// </summary>
        private void Update_ViewModel_NotesModeOn(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_NotesModeOn_Cast_NotesModeOn_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
            Update_Cortex_App_Call_CallView_M_TitleGlyph_1813094984(phase);
        }
        /// <summary>
        /// Applies the Visibility to obj178.
        /// </summary>
        private void Update_ViewModel_NotesModeOn_Cast_NotesModeOn_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj178, obj);
            }
        }
        /// <summary>
        /// Sets the hint text on obj179. Its visibility comes from ShowsModeHint, so the text can
        /// be updated while the element is collapsed and will show once it becomes visible.
        /// </summary>
        private void Update_ViewModel_ModeHint(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj179, obj, null);
            }
        }
        /// <summary>
        /// Converts ShowsModeHint for obj179, the same element whose text ModeHint sets.
        /// </summary>
        private void Update_ViewModel_ShowsModeHint(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_ShowsModeHint_Cast_ShowsModeHint_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Applies the Visibility to obj179.
        /// </summary>
        private void Update_ViewModel_ShowsModeHint_Cast_ShowsModeHint_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj179, obj);
            }
        }
        /// <summary>
        /// Sets obj180's text; HasNotesDetail controls whether obj180 is shown.
        /// </summary>
        private void Update_ViewModel_NotesDetail(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj180, obj, null);
            }
        }
        /// <summary>
        /// Converts HasNotesDetail: false collapses obj180 whatever NotesDetail holds.
        /// </summary>
        private void Update_ViewModel_HasNotesDetail(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_HasNotesDetail_Cast_HasNotesDetail_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Applies the Visibility to obj180.
        /// </summary>
        private void Update_ViewModel_HasNotesDetail_Cast_HasNotesDetail_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj180, obj);
            }
        }
        /// <summary>
        /// There is no phase test or use of the bool here. Both helpers receive only phase and do
        /// their own mask test, and each queues the function binding for the notes dot's stroke or
        /// fill.
        /// </summary>
        private void Update_ViewModel_NotesRecording(bool obj, int phase)
        {
            Update_Cortex_App_Call_CallView_M_NotesDotStroke_75647431(phase);
            Update_Cortex_App_Call_CallView_M_NotesDotFill_75647431(phase);
        }
        /// <summary>
        /// Stores the stroke delegate under its fixed string key. Setting the value is left to
        /// Invoke_..._NotesDotStroke, which is not called from this method.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_NotesDotStroke_75647431(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_NotesDotStroke_75647431"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_NotesDotStroke_75647431);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_NotesDotStroke_75647431"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_NotesDotStroke_75647431);
            }
        }
        /// <summary>
        /// Same as the stroke helper, but under the fill key, so stroke and fill stay separate
        /// entries.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_NotesDotFill_75647431(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_NotesDotFill_75647431"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_NotesDotFill_75647431);
            }
        }
        /// <summary>
        /// The nullable MeetingStatusIcon acts only as a trigger. When it is null, nothing is
        /// queued for the three icon functions on that pass; when it has a value, all three keys
        /// are stored in the order shown.
        /// </summary>
        private void Update_ViewModel_NotesIcon(global::System.Nullable<global::Cortex.App.Island.MeetingStatusIcon> obj, int phase)
        {
            if(obj != null)
            {
                Update_Cortex_App_Call_CallView_M_IfNoNotesIcon_2205018689(phase);
                Update_Cortex_App_Call_CallView_M_NotesGlyph_2205018689(phase);
                Update_Cortex_App_Call_CallView_M_IfNotesIcon_2205018689(phase);
            }
        }
        /// <summary>
        /// Queues the IfNoNotesIcon function under its own key.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_IfNoNotesIcon_2205018689(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_IfNoNotesIcon_2205018689"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_IfNoNotesIcon_2205018689);
            }
        }
        /// <summary>
        /// Queues the NotesGlyph function; the key suffix matches the other two icon functions,
        /// which all hang off NotesIcon.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_NotesGlyph_2205018689(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_NotesGlyph_2205018689"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_NotesGlyph_2205018689);
            }
        }
        /// <summary>
        /// Queues the IfNotesIcon function.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_IfNotesIcon_2205018689(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_IfNotesIcon_2205018689"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_IfNotesIcon_2205018689);
            }
        }
        /// <summary>
        /// Sets the shown text of obj183. Its automation Name comes from NotesSpokenStatus, so the
        /// spoken wording is kept apart from the displayed wording.
        /// </summary>
        private void Update_ViewModel_NotesStatus(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj183, obj, null);
            }
        }
        /// <summary>
        /// Writes only the Name on obj183; its Text is left to NotesStatus.
        /// </summary>
        private void Update_ViewModel_NotesSpokenStatus(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj183, obj, null);
            }
        }
        /// <summary>
        /// Converts HasNotesRunsOn for obj184. The tooltip and Name that NotesRunsOnHint sets stay
        /// on obj184 while it is collapsed.
        /// </summary>
        private void Update_ViewModel_HasNotesRunsOn(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_HasNotesRunsOn_Cast_HasNotesRunsOn_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Applies the Visibility to obj184.
        /// </summary>
        private void Update_ViewModel_HasNotesRunsOn_Cast_HasNotesRunsOn_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj184, obj);
            }
        }
        /// <summary>
        /// One hint string is used as both tooltip and automation Name on obj184, so hover text and
        /// spoken name always match here.
        /// </summary>
        private void Update_ViewModel_NotesRunsOnHint(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj184, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj184, obj, null);
            }
        }
        /// <summary>
        /// A null MeetingRunsOn skips queuing the glyph function. A non-null value queues it, and
        /// the delegate computes the glyph itself.
        /// </summary>
        private void Update_ViewModel_NotesWhere(global::System.Nullable<global::Cortex.App.Island.MeetingRunsOn> obj, int phase)
        {
            if(obj != null)
            {
                Update_Cortex_App_Call_CallView_M_RunsOnGlyph_2412326047(phase);
            }
        }
        /// <summary>
        /// Queues the RunsOnGlyph function under its key.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_RunsOnGlyph_2412326047(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_RunsOnGlyph_2412326047"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_RunsOnGlyph_2412326047);
            }
        }
        /// <summary>
        /// Sets the text of obj186.
        /// </summary>
        private void Update_ViewModel_NotesRunsOn(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj186, obj, null);
            }
        }
        /// <summary>
        /// Like NotesRecording, the bool is not forwarded; the stroke and fill function bindings
        /// for capture are queued, and each does its own phase test.
        /// </summary>
        private void Update_ViewModel_CapturePaused(bool obj, int phase)
        {
            Update_Cortex_App_Call_CallView_M_CaptureStroke_3817750035(phase);
            Update_Cortex_App_Call_CallView_M_CaptureFill_3817750035(phase);
        }
        /// <summary>
        /// Queues the capture stroke function.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_CaptureStroke_3817750035(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_CaptureStroke_3817750035"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_CaptureStroke_3817750035);
            }
        }
        /// <summary>
        /// Queues the capture fill function.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_CaptureFill_3817750035(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_CaptureFill_3817750035"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_CaptureFill_3817750035);
            }
        }
        /// <summary>
        /// Sets the shown text of obj188; its screen-reader Name comes from CaptureLine.
        /// </summary>
        private void Update_ViewModel_CaptureMode(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj188, obj, null);
            }
        }
        /// <summary>
        /// Sets the text of obj189.
        /// </summary>
        private void Update_ViewModel_CapturePlace(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj189, obj, null);
            }
        }
        /// <summary>
        /// Commands are bound without DATA_CHANGED in the mask, so a replaced StopCaptureCommand is
        /// applied only on a pass with NOT_PHASED or bit 0.
        /// </summary>
        private void Update_ViewModel_StopCaptureCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj190, obj, null);
            }
        }
        /// <summary>
        /// Static label placed as the Content of obj190, the same button that takes
        /// StopCaptureCommand.
        /// </summary>
        private void Update_Cortex_App_Call_CaptureText_Stop(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj190, obj, null);
            }
        }
        /// <summary>
        /// One static string sets both the tooltip and the Name of obj190, separate from its
        /// visible Content.
        /// </summary>
        private void Update_Cortex_App_Call_CaptureText_StopA11y(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj190, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj190, obj, null);
            }
        }
        /// <summary>
        /// The coding detail string goes to three elements: the tooltip of obj191, the text of
        /// obj192 and the help text of obj196.
        /// </summary>
        private void Update_ViewModel_CodingModeDetail(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj191, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj192, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(obj196, obj, null);
            }
        }
        /// <summary>
        /// Converts CodingDetailUnderPill for obj192, whose text CodingModeDetail sets.
        /// </summary>
        private void Update_ViewModel_CodingDetailUnderPill(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_CodingDetailUnderPill_Cast_CodingDetailUnderPill_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Applies the Visibility to obj192 without changing its text.
        /// </summary>
        private void Update_ViewModel_CodingDetailUnderPill_Cast_CodingDetailUnderPill_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj192, obj);
            }
        }
        /// <summary>
        /// One static string fills six properties: tooltip and HelpText on obj193 and obj199, and
        /// tooltip and Name on obj214. Only obj214 gets its Name from this string; the other two
        /// take their Name elsewhere.
        /// </summary>
        private void Update_Cortex_App_Modes_ModesText_SwitchA11y(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj193, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(obj193, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj199, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(obj199, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj214, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj214, obj, null);
            }
        }
        /// <summary>
        /// Sets the Name on obj193 and obj196. On obj196 this sits alongside HelpText from
        /// CodingModeDetail and Text from CodingModeText_Title.
        /// </summary>
        private void Update_Cortex_App_Call_CodingModeText_On(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj193, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj196, obj, null);
            }
        }
        /// <summary>
        /// Binds the command of obj194. Its content, tooltip and Name come from three other methods
        /// below.
        /// </summary>
        private void Update_ViewModel_TurnOffCodingModeCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj194, obj, null);
            }
        }
        /// <summary>
        /// The label comes from the view model, so the mask includes DATA_CHANGED and the button
        /// text follows property changes, unlike its static tooltip.
        /// </summary>
        private void Update_ViewModel_CodingModeTurnOffText(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj194, obj, null);
            }
        }
        /// <summary>
        /// Static tooltip for obj194; its spoken Name is set separately from CodingModeTurnOffName.
        /// </summary>
        private void Update_Cortex_App_Call_CodingModeText_TurnOffA11y(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj194, obj, null);
            }
        }
        /// <summary>
        /// Changeable automation Name for obj194, so the name a screen reader announces can change
        /// with state while the tooltip stays fixed.
        /// </summary>
        private void Update_ViewModel_CodingModeTurnOffName(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj194, obj, null);
            }
        }
        /// <summary>
        /// The bool is not forwarded; this only queues the PillInk function binding for the coding
        /// pill.
        /// </summary>
        private void Update_ViewModel_CodingModeTurningOff(bool obj, int phase)
        {
            Update_Cortex_App_Call_CallView_M_PillInk_2263823802(phase);
        }
        /// <summary>
        /// Queues PillInk under a key ending in 2263823802. The desktop pill uses a different
        /// suffix, so both entries can be present at once.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_PillInk_2263823802(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_2263823802"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_2263823802);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_2263823802"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_2263823802);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_2263823802"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_2263823802);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_2263823802"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_2263823802);
            }
        }
        /// <summary>
        /// Static title text for obj196.
        /// </summary>
        private void Update_Cortex_App_Call_CodingModeText_Title(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj196, obj, null);
            }
        }
        /// <summary>
        /// Sets the text of obj197.
        /// </summary>
        private void Update_ViewModel_CodingModePlace(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj197, obj, null);
            }
        }
        /// <summary>
        /// The same static chevron glyph string is written into four TextBlocks: obj198, obj204,
        /// obj212 and obj217.
        /// </summary>
        private void Update_Cortex_App_Shared_Glyphs_ChevronDown(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj198, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj204, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj212, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj217, obj, null);
            }
        }
        /// <summary>
        /// The desktop mode tip becomes the automation Name of obj199 and obj202. obj202's visible
        /// Text comes from DesktopModeText_Title.
        /// </summary>
        private void Update_ViewModel_DesktopModeTip(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj199, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj202, obj, null);
            }
        }
        /// <summary>
        /// Binds the desktop turn-off command to obj200; it is not reapplied on a pass carrying
        /// DATA_CHANGED alone.
        /// </summary>
        private void Update_ViewModel_TurnOffDesktopModeCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj200, obj, null);
            }
        }
        /// <summary>
        /// View-model label for obj200, refreshed on DATA_CHANGED.
        /// </summary>
        private void Update_ViewModel_DesktopModeTurnOffText(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj200, obj, null);
            }
        }
        /// <summary>
        /// Static tooltip for obj200; the Name comes from DesktopModeTurnOffName.
        /// </summary>
        private void Update_Cortex_App_Call_DesktopModeText_TurnOffA11y(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj200, obj, null);
            }
        }
        /// <summary>
        /// Changeable automation Name for obj200.
        /// </summary>
        private void Update_ViewModel_DesktopModeTurnOffName(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj200, obj, null);
            }
        }
        /// <summary>
        /// As with the coding pill, the bool is not forwarded and only the desktop PillInk function
        /// binding is queued.
        /// </summary>
        private void Update_ViewModel_DesktopModeTurningOff(bool obj, int phase)
        {
            Update_Cortex_App_Call_CallView_M_PillInk_122963838(phase);
        }
        /// <summary>
        /// Queues PillInk under the desktop key, which is separate from the coding pill's key.
        /// </summary>
        private void Update_Cortex_App_Call_CallView_M_PillInk_122963838(int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_122963838"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_122963838);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_122963838"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_122963838);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_122963838"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_122963838);
                PendingFunctionBindings["Cortex_App_Call_CallView_M_PillInk_122963838"] = new InvokeFunctionDelegate(Invoke_Cortex_App_Call_CallView_M_PillInk_122963838);
            }
        }
        /// <summary>
        /// Static title text for obj202.
        /// </summary>
        private void Update_Cortex_App_Call_DesktopModeText_Title(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj202, obj, null);
            }
        }
        /// <summary>
        /// Sets the text of obj203.
        /// </summary>
        private void Update_ViewModel_DesktopModePlace(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj203, obj, null);
            }
        }
        /// <summary>
        /// Binds the repeat command to obj205, which also takes content, visibility, tooltip and
        /// Name from the methods below.
        /// </summary>
        private void Update_ViewModel_RepeatTranslationCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj205, obj, null);
            }
        }
        /// <summary>
        /// Static Content label for obj205.
        /// </summary>
        private void Update_Cortex_Core_Sessions_Translate_TranslateCopy_Repeat(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj205, obj, null);
            }
        }
        /// <summary>
        /// Converts CanRepeatTranslation: false collapses obj205, the repeat button, while its
        /// command stays bound.
        /// </summary>
        private void Update_ViewModel_CanRepeatTranslation(bool obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                Update_ViewModel_CanRepeatTranslation_Cast_CanRepeatTranslation_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
            }
        }
        /// <summary>
        /// Applies the Visibility to obj205.
        /// </summary>
        private void Update_ViewModel_CanRepeatTranslation_Cast_CanRepeatTranslation_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj205, obj);
            }
        }
        /// <summary>
        /// One static hint sets both the tooltip and the Name of obj205.
        /// </summary>
        private void Update_Cortex_Core_Sessions_Translate_TranslateCopy_RepeatHint(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj205, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj205, obj, null);
            }
        }
        /// <summary>
        /// Binds the stop-translating command to obj206.
        /// </summary>
        private void Update_ViewModel_StopTranslatingCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj206, obj, null);
            }
        }
        /// <summary>
        /// Static Content label for obj206.
        /// </summary>
        private void Update_Cortex_Core_Sessions_Translate_TranslateCopy_Stop(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj206, obj, null);
            }
        }
        /// <summary>
        /// Static tooltip and Name for obj206, kept separate from its Content.
        /// </summary>
        private void Update_Cortex_Core_Sessions_Translate_TranslateCopy_StopA11y(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj206, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj206, obj, null);
            }
        }
        /// <summary>
        /// Passes the picker view model to the Picker property of the TranslatePickerPanel held in
        /// obj208. Without DATA_CHANGED in the mask, a new picker instance is applied only on a
        /// pass with NOT_PHASED or bit 0.
        /// </summary>
        private void Update_ViewModel_TranslatePicker(global::Cortex.App.ViewModels.TranslatePickerViewModel obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Cortex_App_Call_TranslatePickerPanel_Picker(obj208, obj, null);
            }
        }
        /// <summary>
        /// Static text fills four properties: tooltip and HelpText on obj209, and tooltip and Name
        /// on obj210. obj209's Name comes from TranslateTip.
        /// </summary>
        private void Update_Cortex_Core_Sessions_Translate_TranslateCopy_ChangeLanguages(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj209, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_HelpText(obj209, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(obj210, obj, null);
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj210, obj, null);
            }
        }
        /// <summary>
        /// Sets the text of obj211.
        /// </summary>
        private void Update_ViewModel_TranslatePlace(string obj, int phase)
        {
            if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj211, obj, null);
            }
        }
        /// <summary>
        /// Static title text on obj213, whose Name is taken from TranslateTip.
        /// </summary>
        private void Update_Cortex_Core_Sessions_Translate_TranslateCopy_PillTitle(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj213, obj, null);
            }
        }
        /// <summary>
        /// Writes the static talk glyph string into the text of obj215.
        /// </summary>
        private void Update_Cortex_App_Modes_ModeGlyphs_Talk(string obj, int phase)
        {
            if((phase & (NOT_PHASED | (1 << 0))) != 0)
            {
                global::Cortex.App.Call.CallView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj215, obj, null);
            }
        }
    }
}

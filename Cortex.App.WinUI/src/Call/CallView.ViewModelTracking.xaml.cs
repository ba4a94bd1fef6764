/*
 * Pushes property changes from a CallViewModel into the CallView's bindings object, so each bound
 * target gets the view model's current value. PropertyChanged_ViewModel first asks
 * TryGetBindingObject for the bindings and drops the event when that gives null. A null or empty
 * property name is treated as "everything changed" and pushes all 94 tracked properties in one
 * pass. Any other name is matched in a switch that pushes just that one property. Whenever the
 * bindings are found, the pushes come first and CompleteUpdate(DATA_CHANGED) runs once at the end,
 * even when the name matched nothing.
 */
namespace Cortex.App.Call;

using System;
using Microsoft.UI.Xaml.Controls;

public sealed partial class CallView : UserControl, global::Microsoft.UI.Xaml.Markup.IComponentConnector
{
    private partial class CallView_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, ICallView_Bindings
    {
        private partial class CallView_obj1_BindingsTracking
        {
            /// <summary>PropertyChanged event handler for ViewModel 
            /// </summary>
            public void PropertyChanged_ViewModel(global::System.Object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
            {
                // The bindings object is looked up again on each event rather than kept in a
                // field, so each notification acts on whatever this lookup gives at that moment.
                CallView_obj1_Bindings bindings = TryGetBindingObject();
                // When the lookup gives null, the whole body is skipped: no property is read from
                // the sender, no Update call is made and CompleteUpdate is not called, so the
                // event has no effect on the view.
                if (bindings != null)
                {
                    // The name is read once into a local, so the empty check and the switch test
                    // the same string. e itself is never checked, so a null e would throw a
                    // NullReferenceException at this line.
                    string propName = e.PropertyName;
                    // The as cast gives null instead of throwing when the sender is not a
                    // CallViewModel. For example, a null sender or an object of another type
                    // leaves data null, so every Update call below is skipped, yet CompleteUpdate
                    // still runs on both paths.
                    global::Cortex.App.ViewModels.CallViewModel data = sender as global::Cortex.App.ViewModels.CallViewModel;
                    // Under the INotifyPropertyChanged convention, a null or empty PropertyName
                    // means any property may have changed. This branch therefore refreshes every
                    // tracked property instead of one. Example: raising PropertyChanged with
                    // string.Empty reads and pushes all 94 values in the order listed, then
                    // completes the update once and returns.
                    if(String.IsNullOrEmpty(propName))
                    {
                        // The null test covers the whole block at once, while the switch below
                        // repeats it in each case. Either way, a sender that is not a
                        // CallViewModel produces no Update calls.
                        if (data != null)
                        {
                            // Each call reads the property from the sender at this moment, not
                            // from the event args, so the bindings get what the view model holds
                            // now. Any tracked property must appear both in this block and as a
                            // case in the switch below, or either a full refresh or a single-name
                            // change will skip it.
                            bindings.Update_ViewModel_IsMuted(data.IsMuted, DATA_CHANGED);
                            bindings.Update_ViewModel_MicTip(data.MicTip, DATA_CHANGED);
                            bindings.Update_ViewModel_MicStateText(data.MicStateText, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersDevices(data.OffersDevices, DATA_CHANGED);
                            // These Sound values are pushed together only on a full refresh. In a
                            // single-name event only the raised one moves, so raising "SoundHeld"
                            // alone refreshes SoundHeld and leaves SoundTip, SoundName and
                            // SoundStateText at their last pushed values.
                            bindings.Update_ViewModel_SoundButtonActive(data.SoundButtonActive, DATA_CHANGED);
                            bindings.Update_ViewModel_SoundHeld(data.SoundHeld, DATA_CHANGED);
                            bindings.Update_ViewModel_SoundTip(data.SoundTip, DATA_CHANGED);
                            bindings.Update_ViewModel_SoundName(data.SoundName, DATA_CHANGED);
                            bindings.Update_ViewModel_SoundStateText(data.SoundStateText, DATA_CHANGED);
                            bindings.Update_ViewModel_IsOutputMuted(data.IsOutputMuted, DATA_CHANGED);
                            bindings.Update_ViewModel_IsComposing(data.IsComposing, DATA_CHANGED);
                            // PhotoAvailable and ShowsPhotoButton are read here one after the
                            // other, but the switch treats them as unrelated names. A view model
                            // that changes both must raise both names, or an empty name, for both
                            // targets to update.
                            bindings.Update_ViewModel_PhotoAvailable(data.PhotoAvailable, DATA_CHANGED);
                            bindings.Update_ViewModel_ShowsPhotoButton(data.ShowsPhotoButton, DATA_CHANGED);
                            bindings.Update_ViewModel_ShowsTyping(data.ShowsTyping, DATA_CHANGED);
                            bindings.Update_ViewModel_KeyboardToggleLabel(data.KeyboardToggleLabel, DATA_CHANGED);
                            bindings.Update_ViewModel_Draft(data.Draft, DATA_CHANGED);
                            bindings.Update_ViewModel_HasLocalApprovals(data.HasLocalApprovals, DATA_CHANGED);
                            bindings.Update_ViewModel_HasMcpApprovals(data.HasMcpApprovals, DATA_CHANGED);
                            bindings.Update_ViewModel_HasCodingPanel(data.HasCodingPanel, DATA_CHANGED);
                            // Values of any type pass straight through: this handler does no
                            // conversion, comparison or change detection of its own. An unchanged
                            // PinnedEntry or CodingPanel is pushed again on every full refresh.
                            bindings.Update_ViewModel_PinnedEntry(data.PinnedEntry, DATA_CHANGED);
                            bindings.Update_ViewModel_HasPinned(data.HasPinned, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingPanel(data.CodingPanel, DATA_CHANGED);
                            // A full refresh is one way to resync several Status values at once.
                            // One empty-name event costs 94 reads and pushes plus one
                            // CompleteUpdate. Raising StatusIsLive, StatusIsError, StatusLine and
                            // StatusLineState separately costs four events and four CompleteUpdate
                            // calls.
                            bindings.Update_ViewModel_StatusIsLive(data.StatusIsLive, DATA_CHANGED);
                            bindings.Update_ViewModel_StatusIsError(data.StatusIsError, DATA_CHANGED);
                            bindings.Update_ViewModel_StatusLine(data.StatusLine, DATA_CHANGED);
                            bindings.Update_ViewModel_StatusLineState(data.StatusLineState, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersOfflineConfirm(data.OffersOfflineConfirm, DATA_CHANGED);
                            // From here on, the Gap and Offers pairs, and the LinkText values
                            // further down, are separate properties, each read and pushed on its
                            // own. Nothing in this handler derives one from another.
                            bindings.Update_ViewModel_WorkOfflineGap(data.WorkOfflineGap, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersWorkOffline(data.OffersWorkOffline, DATA_CHANGED);
                            bindings.Update_ViewModel_RetryGap(data.RetryGap, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersRetry(data.OffersRetry, DATA_CHANGED);
                            bindings.Update_ViewModel_ModelDownloadGap(data.ModelDownloadGap, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersModelDownload(data.OffersModelDownload, DATA_CHANGED);
                            bindings.Update_ViewModel_SpeechServerRestartGap(data.SpeechServerRestartGap, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersSpeechServerRestart(data.OffersSpeechServerRestart, DATA_CHANGED);
                            bindings.Update_ViewModel_VoiceRuntimeGap(data.VoiceRuntimeGap, DATA_CHANGED);
                            bindings.Update_ViewModel_OffersVoiceRuntime(data.OffersVoiceRuntime, DATA_CHANGED);
                            bindings.Update_ViewModel_VoiceRuntimeLinkText(data.VoiceRuntimeLinkText, DATA_CHANGED);
                            bindings.Update_ViewModel_SpeechServerRestartLinkText(data.SpeechServerRestartLinkText, DATA_CHANGED);
                            bindings.Update_ViewModel_ModelDownloadLinkText(data.ModelDownloadLinkText, DATA_CHANGED);
                            bindings.Update_ViewModel_RetryLinkText(data.RetryLinkText, DATA_CHANGED);
                            bindings.Update_ViewModel_WorkOfflineLinkText(data.WorkOfflineLinkText, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingGuide(data.CodingGuide, DATA_CHANGED);
                            bindings.Update_ViewModel_ShowsCodingGuide(data.ShowsCodingGuide, DATA_CHANGED);
                            bindings.Update_ViewModel_StreamingEntry(data.StreamingEntry, DATA_CHANGED);
                            bindings.Update_ViewModel_HasStreamingAgentText(data.HasStreamingAgentText, DATA_CHANGED);
                            // HasNotice is pushed before Notice only because of this list's order.
                            // A single-name event for either one pushes just that one.
                            bindings.Update_ViewModel_HasNotice(data.HasNotice, DATA_CHANGED);
                            bindings.Update_ViewModel_Notice(data.Notice, DATA_CHANGED);
                            bindings.Update_ViewModel_ShowsSwitchMic(data.ShowsSwitchMic, DATA_CHANGED);
                            bindings.Update_ViewModel_HasNotesEntry(data.HasNotesEntry, DATA_CHANGED);
                            bindings.Update_ViewModel_TranslationCaptionsShown(data.TranslationCaptionsShown, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesEntry(data.NotesEntry, DATA_CHANGED);
                            bindings.Update_ViewModel_CanInterrupt(data.CanInterrupt, DATA_CHANGED);
                            bindings.Update_ViewModel_Title(data.Title, DATA_CHANGED);
                            bindings.Update_ViewModel_IdentityHelpText(data.IdentityHelpText, DATA_CHANGED);
                            bindings.Update_ViewModel_TalkPillShown(data.TalkPillShown, DATA_CHANGED);
                            bindings.Update_ViewModel_TranslateTip(data.TranslateTip, DATA_CHANGED);
                            bindings.Update_ViewModel_TranslatePillShown(data.TranslatePillShown, DATA_CHANGED);
                            bindings.Update_ViewModel_DesktopPillShown(data.DesktopPillShown, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingModeShown(data.CodingModeShown, DATA_CHANGED);
                            bindings.Update_ViewModel_CaptureLine(data.CaptureLine, DATA_CHANGED);
                            bindings.Update_ViewModel_DictationPillShown(data.DictationPillShown, DATA_CHANGED);
                            // The Notes values from here to NotesRunsOn are pushed in sequence
                            // only on a full refresh. For example, raising "NotesStatus" alone
                            // leaves NotesSpokenStatus and NotesIcon as they were in the bindings.
                            bindings.Update_ViewModel_NotesModeOn(data.NotesModeOn, DATA_CHANGED);
                            bindings.Update_ViewModel_ModeHint(data.ModeHint, DATA_CHANGED);
                            bindings.Update_ViewModel_ShowsModeHint(data.ShowsModeHint, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesDetail(data.NotesDetail, DATA_CHANGED);
                            bindings.Update_ViewModel_HasNotesDetail(data.HasNotesDetail, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesRecording(data.NotesRecording, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesIcon(data.NotesIcon, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesStatus(data.NotesStatus, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesSpokenStatus(data.NotesSpokenStatus, DATA_CHANGED);
                            bindings.Update_ViewModel_HasNotesRunsOn(data.HasNotesRunsOn, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesRunsOnHint(data.NotesRunsOnHint, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesWhere(data.NotesWhere, DATA_CHANGED);
                            bindings.Update_ViewModel_NotesRunsOn(data.NotesRunsOn, DATA_CHANGED);
                            bindings.Update_ViewModel_CapturePaused(data.CapturePaused, DATA_CHANGED);
                            bindings.Update_ViewModel_CaptureMode(data.CaptureMode, DATA_CHANGED);
                            bindings.Update_ViewModel_CapturePlace(data.CapturePlace, DATA_CHANGED);
                            // The CodingMode and DesktopMode sets run in parallel: Detail or Tip,
                            // TurnOffText, TurnOffName, TurningOff and Place. Each member is
                            // pushed on its own, so every member that changes needs its own
                            // notification name.
                            bindings.Update_ViewModel_CodingModeDetail(data.CodingModeDetail, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingDetailUnderPill(data.CodingDetailUnderPill, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingModeTurnOffText(data.CodingModeTurnOffText, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingModeTurnOffName(data.CodingModeTurnOffName, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingModeTurningOff(data.CodingModeTurningOff, DATA_CHANGED);
                            bindings.Update_ViewModel_CodingModePlace(data.CodingModePlace, DATA_CHANGED);
                            bindings.Update_ViewModel_DesktopModeTip(data.DesktopModeTip, DATA_CHANGED);
                            bindings.Update_ViewModel_DesktopModeTurnOffText(data.DesktopModeTurnOffText, DATA_CHANGED);
                            bindings.Update_ViewModel_DesktopModeTurnOffName(data.DesktopModeTurnOffName, DATA_CHANGED);
                            bindings.Update_ViewModel_DesktopModeTurningOff(data.DesktopModeTurningOff, DATA_CHANGED);
                            bindings.Update_ViewModel_DesktopModePlace(data.DesktopModePlace, DATA_CHANGED);
                            bindings.Update_ViewModel_CanRepeatTranslation(data.CanRepeatTranslation, DATA_CHANGED);
                            bindings.Update_ViewModel_TranslatePlace(data.TranslatePlace, DATA_CHANGED);
                            // CallStartedAt is passed exactly as its getter returns it. The
                            // handler neither formats nor converts it, and a computed getter is
                            // evaluated again on every full refresh.
                            bindings.Update_ViewModel_CallStartedAt(data.CallStartedAt, DATA_CHANGED);
                            bindings.Update_ViewModel_OrbActivity(data.OrbActivity, DATA_CHANGED);
                            // This is the last push of the full refresh. If any Update call above
                            // throws, the exception leaves the method, so the remaining pushes and
                            // the CompleteUpdate below are skipped for this event.
                            bindings.Update_ViewModel_OrbLevel(data.OrbLevel, DATA_CHANGED);
                        }
                        // This runs whether or not the sender was a CallViewModel, and exactly
                        // once after all 94 pushes of the full refresh.
                        bindings.CompleteUpdate(DATA_CHANGED);
                        // Returning here keeps the full-refresh path out of the switch, so it
                        // cannot call CompleteUpdate a second time at the end of the method.
                        return;
                    }
                    // C# matches string cases by exact, case-sensitive ordinal comparison. "Draft"
                    // hits its case, while "draft" or "Draft " matches none, updates nothing and
                    // still reaches CompleteUpdate below. The switch has no default case, so names
                    // with no case, including ones the view model raises for untracked properties,
                    // are ignored without error. The 94 cases mirror the full-refresh list above.
                    switch(propName)
                    {
                        // Every case has the same shape: re-check data, read only the named
                        // property from the sender, push it, and break. No other property is
                        // touched, even one whose name looks related.
                        case  "IsMuted":
                            // Checking again per case gives the same result as the shared check in
                            // the full-refresh block: a sender that is not a CallViewModel pushes
                            // nothing.
                            if (data != null)
                                bindings.Update_ViewModel_IsMuted(data.IsMuted, DATA_CHANGED);
                            break;
                        case  "MicTip":
                            if (data != null)
                                bindings.Update_ViewModel_MicTip(data.MicTip, DATA_CHANGED);
                            break;
                        case  "MicStateText":
                            if (data != null)
                                bindings.Update_ViewModel_MicStateText(data.MicStateText, DATA_CHANGED);
                            break;
                        case  "OffersDevices":
                            if (data != null)
                                bindings.Update_ViewModel_OffersDevices(data.OffersDevices, DATA_CHANGED);
                            break;
                        case  "SoundButtonActive":
                            if (data != null)
                                bindings.Update_ViewModel_SoundButtonActive(data.SoundButtonActive, DATA_CHANGED);
                            break;
                        case  "SoundHeld":
                            if (data != null)
                                bindings.Update_ViewModel_SoundHeld(data.SoundHeld, DATA_CHANGED);
                            break;
                        case  "SoundTip":
                            if (data != null)
                                bindings.Update_ViewModel_SoundTip(data.SoundTip, DATA_CHANGED);
                            break;
                        case  "SoundName":
                            if (data != null)
                                bindings.Update_ViewModel_SoundName(data.SoundName, DATA_CHANGED);
                            break;
                        case  "SoundStateText":
                            if (data != null)
                                bindings.Update_ViewModel_SoundStateText(data.SoundStateText, DATA_CHANGED);
                            break;
                        // IsOutputMuted is a separate case from IsMuted. A case compares the whole
                        // string, so "IsMuted" never reaches this case even though one name is
                        // contained in the other.
                        case  "IsOutputMuted":
                            if (data != null)
                                bindings.Update_ViewModel_IsOutputMuted(data.IsOutputMuted, DATA_CHANGED);
                            break;
                        case  "IsComposing":
                            if (data != null)
                                bindings.Update_ViewModel_IsComposing(data.IsComposing, DATA_CHANGED);
                            break;
                        case  "PhotoAvailable":
                            if (data != null)
                                bindings.Update_ViewModel_PhotoAvailable(data.PhotoAvailable, DATA_CHANGED);
                            break;
                        case  "ShowsPhotoButton":
                            if (data != null)
                                bindings.Update_ViewModel_ShowsPhotoButton(data.ShowsPhotoButton, DATA_CHANGED);
                            break;
                        case  "ShowsTyping":
                            if (data != null)
                                bindings.Update_ViewModel_ShowsTyping(data.ShowsTyping, DATA_CHANGED);
                            break;
                        case  "KeyboardToggleLabel":
                            if (data != null)
                                bindings.Update_ViewModel_KeyboardToggleLabel(data.KeyboardToggleLabel, DATA_CHANGED);
                            break;
                        // Example: the view model changes its draft and raises "Draft". propName
                        // is "Draft", so the empty check fails and this case reads data.Draft and
                        // hands it to Update_ViewModel_Draft. Break leaves the switch, and
                        // CompleteUpdate runs once.
                        case  "Draft":
                            if (data != null)
                                bindings.Update_ViewModel_Draft(data.Draft, DATA_CHANGED);
                            break;
                        case  "HasLocalApprovals":
                            if (data != null)
                                bindings.Update_ViewModel_HasLocalApprovals(data.HasLocalApprovals, DATA_CHANGED);
                            break;
                        case  "HasMcpApprovals":
                            if (data != null)
                                bindings.Update_ViewModel_HasMcpApprovals(data.HasMcpApprovals, DATA_CHANGED);
                            break;
                        case  "HasCodingPanel":
                            if (data != null)
                                bindings.Update_ViewModel_HasCodingPanel(data.HasCodingPanel, DATA_CHANGED);
                            break;
                        // PinnedEntry and HasPinned are independent cases. Raising only
                        // "PinnedEntry" leaves the bindings' HasPinned value as it was, until
                        // "HasPinned" or an empty name is raised.
                        case  "PinnedEntry":
                            if (data != null)
                                bindings.Update_ViewModel_PinnedEntry(data.PinnedEntry, DATA_CHANGED);
                            break;
                        case  "HasPinned":
                            if (data != null)
                                bindings.Update_ViewModel_HasPinned(data.HasPinned, DATA_CHANGED);
                            break;
                        case  "CodingPanel":
                            if (data != null)
                                bindings.Update_ViewModel_CodingPanel(data.CodingPanel, DATA_CHANGED);
                            break;
                        case  "StatusIsLive":
                            if (data != null)
                                bindings.Update_ViewModel_StatusIsLive(data.StatusIsLive, DATA_CHANGED);
                            break;
                        case  "StatusIsError":
                            if (data != null)
                                bindings.Update_ViewModel_StatusIsError(data.StatusIsError, DATA_CHANGED);
                            break;
                        case  "StatusLine":
                            if (data != null)
                                bindings.Update_ViewModel_StatusLine(data.StatusLine, DATA_CHANGED);
                            break;
                        case  "StatusLineState":
                            if (data != null)
                                bindings.Update_ViewModel_StatusLineState(data.StatusLineState, DATA_CHANGED);
                            break;
                        case  "OffersOfflineConfirm":
                            if (data != null)
                                bindings.Update_ViewModel_OffersOfflineConfirm(data.OffersOfflineConfirm, DATA_CHANGED);
                            break;
                        // The WorkOffline Gap, Offers and LinkText names are three separate cases.
                        // Raising one does not refresh the other two, and the same holds for the
                        // Retry, ModelDownload, SpeechServerRestart and VoiceRuntime sets.
                        case  "WorkOfflineGap":
                            if (data != null)
                                bindings.Update_ViewModel_WorkOfflineGap(data.WorkOfflineGap, DATA_CHANGED);
                            break;
                        case  "OffersWorkOffline":
                            if (data != null)
                                bindings.Update_ViewModel_OffersWorkOffline(data.OffersWorkOffline, DATA_CHANGED);
                            break;
                        case  "RetryGap":
                            if (data != null)
                                bindings.Update_ViewModel_RetryGap(data.RetryGap, DATA_CHANGED);
                            break;
                        case  "OffersRetry":
                            if (data != null)
                                bindings.Update_ViewModel_OffersRetry(data.OffersRetry, DATA_CHANGED);
                            break;
                        case  "ModelDownloadGap":
                            if (data != null)
                                bindings.Update_ViewModel_ModelDownloadGap(data.ModelDownloadGap, DATA_CHANGED);
                            break;
                        case  "OffersModelDownload":
                            if (data != null)
                                bindings.Update_ViewModel_OffersModelDownload(data.OffersModelDownload, DATA_CHANGED);
                            break;
                        case  "SpeechServerRestartGap":
                            if (data != null)
                                bindings.Update_ViewModel_SpeechServerRestartGap(data.SpeechServerRestartGap, DATA_CHANGED);
                            break;
                        case  "OffersSpeechServerRestart":
                            if (data != null)
                                bindings.Update_ViewModel_OffersSpeechServerRestart(data.OffersSpeechServerRestart, DATA_CHANGED);
                            break;
                        case  "VoiceRuntimeGap":
                            if (data != null)
                                bindings.Update_ViewModel_VoiceRuntimeGap(data.VoiceRuntimeGap, DATA_CHANGED);
                            break;
                        case  "OffersVoiceRuntime":
                            if (data != null)
                                bindings.Update_ViewModel_OffersVoiceRuntime(data.OffersVoiceRuntime, DATA_CHANGED);
                            break;
                        // The LinkText cases are matched by the same exact strings as everything
                        // else. A raised name spelled even slightly differently, for example with
                        // a stray space, reaches no case and updates nothing.
                        case  "VoiceRuntimeLinkText":
                            if (data != null)
                                bindings.Update_ViewModel_VoiceRuntimeLinkText(data.VoiceRuntimeLinkText, DATA_CHANGED);
                            break;
                        case  "SpeechServerRestartLinkText":
                            if (data != null)
                                bindings.Update_ViewModel_SpeechServerRestartLinkText(data.SpeechServerRestartLinkText, DATA_CHANGED);
                            break;
                        case  "ModelDownloadLinkText":
                            if (data != null)
                                bindings.Update_ViewModel_ModelDownloadLinkText(data.ModelDownloadLinkText, DATA_CHANGED);
                            break;
                        case  "RetryLinkText":
                            if (data != null)
                                bindings.Update_ViewModel_RetryLinkText(data.RetryLinkText, DATA_CHANGED);
                            break;
                        case  "WorkOfflineLinkText":
                            if (data != null)
                                bindings.Update_ViewModel_WorkOfflineLinkText(data.WorkOfflineLinkText, DATA_CHANGED);
                            break;
                        case  "CodingGuide":
                            if (data != null)
                                bindings.Update_ViewModel_CodingGuide(data.CodingGuide, DATA_CHANGED);
                            break;
                        case  "ShowsCodingGuide":
                            if (data != null)
                                bindings.Update_ViewModel_ShowsCodingGuide(data.ShowsCodingGuide, DATA_CHANGED);
                            break;
                        // StreamingEntry and HasStreamingAgentText are separate cases. Each event
                        // that names one of them pushes only that value and is completed by its
                        // own CompleteUpdate call.
                        case  "StreamingEntry":
                            if (data != null)
                                bindings.Update_ViewModel_StreamingEntry(data.StreamingEntry, DATA_CHANGED);
                            break;
                        case  "HasStreamingAgentText":
                            if (data != null)
                                bindings.Update_ViewModel_HasStreamingAgentText(data.HasStreamingAgentText, DATA_CHANGED);
                            break;
                        case  "HasNotice":
                            if (data != null)
                                bindings.Update_ViewModel_HasNotice(data.HasNotice, DATA_CHANGED);
                            break;
                        case  "Notice":
                            if (data != null)
                                bindings.Update_ViewModel_Notice(data.Notice, DATA_CHANGED);
                            break;
                        case  "ShowsSwitchMic":
                            if (data != null)
                                bindings.Update_ViewModel_ShowsSwitchMic(data.ShowsSwitchMic, DATA_CHANGED);
                            break;
                        case  "HasNotesEntry":
                            if (data != null)
                                bindings.Update_ViewModel_HasNotesEntry(data.HasNotesEntry, DATA_CHANGED);
                            break;
                        case  "TranslationCaptionsShown":
                            if (data != null)
                                bindings.Update_ViewModel_TranslationCaptionsShown(data.TranslationCaptionsShown, DATA_CHANGED);
                            break;
                        case  "NotesEntry":
                            if (data != null)
                                bindings.Update_ViewModel_NotesEntry(data.NotesEntry, DATA_CHANGED);
                            break;
                        case  "CanInterrupt":
                            if (data != null)
                                bindings.Update_ViewModel_CanInterrupt(data.CanInterrupt, DATA_CHANGED);
                            break;
                        case  "Title":
                            if (data != null)
                                bindings.Update_ViewModel_Title(data.Title, DATA_CHANGED);
                            break;
                        case  "IdentityHelpText":
                            if (data != null)
                                bindings.Update_ViewModel_IdentityHelpText(data.IdentityHelpText, DATA_CHANGED);
                            break;
                        // The pill flags (TalkPillShown, TranslatePillShown, DesktopPillShown,
                        // DictationPillShown) each have their own case. Turning one pill off and
                        // another on needs both names raised for both targets to move.
                        case  "TalkPillShown":
                            if (data != null)
                                bindings.Update_ViewModel_TalkPillShown(data.TalkPillShown, DATA_CHANGED);
                            break;
                        case  "TranslateTip":
                            if (data != null)
                                bindings.Update_ViewModel_TranslateTip(data.TranslateTip, DATA_CHANGED);
                            break;
                        case  "TranslatePillShown":
                            if (data != null)
                                bindings.Update_ViewModel_TranslatePillShown(data.TranslatePillShown, DATA_CHANGED);
                            break;
                        case  "DesktopPillShown":
                            if (data != null)
                                bindings.Update_ViewModel_DesktopPillShown(data.DesktopPillShown, DATA_CHANGED);
                            break;
                        case  "CodingModeShown":
                            if (data != null)
                                bindings.Update_ViewModel_CodingModeShown(data.CodingModeShown, DATA_CHANGED);
                            break;
                        // CaptureLine is matched here, apart from CapturePaused, CaptureMode and
                        // CapturePlace further down. A change that affects several of them needs
                        // one notification per name.
                        case  "CaptureLine":
                            if (data != null)
                                bindings.Update_ViewModel_CaptureLine(data.CaptureLine, DATA_CHANGED);
                            break;
                        case  "DictationPillShown":
                            if (data != null)
                                bindings.Update_ViewModel_DictationPillShown(data.DictationPillShown, DATA_CHANGED);
                            break;
                        case  "NotesModeOn":
                            if (data != null)
                                bindings.Update_ViewModel_NotesModeOn(data.NotesModeOn, DATA_CHANGED);
                            break;
                        case  "ModeHint":
                            if (data != null)
                                bindings.Update_ViewModel_ModeHint(data.ModeHint, DATA_CHANGED);
                            break;
                        case  "ShowsModeHint":
                            if (data != null)
                                bindings.Update_ViewModel_ShowsModeHint(data.ShowsModeHint, DATA_CHANGED);
                            break;
                        case  "NotesDetail":
                            if (data != null)
                                bindings.Update_ViewModel_NotesDetail(data.NotesDetail, DATA_CHANGED);
                            break;
                        case  "HasNotesDetail":
                            if (data != null)
                                bindings.Update_ViewModel_HasNotesDetail(data.HasNotesDetail, DATA_CHANGED);
                            break;
                        case  "NotesRecording":
                            if (data != null)
                                bindings.Update_ViewModel_NotesRecording(data.NotesRecording, DATA_CHANGED);
                            break;
                        case  "NotesIcon":
                            if (data != null)
                                bindings.Update_ViewModel_NotesIcon(data.NotesIcon, DATA_CHANGED);
                            break;
                        case  "NotesStatus":
                            if (data != null)
                                bindings.Update_ViewModel_NotesStatus(data.NotesStatus, DATA_CHANGED);
                            break;
                        case  "NotesSpokenStatus":
                            if (data != null)
                                bindings.Update_ViewModel_NotesSpokenStatus(data.NotesSpokenStatus, DATA_CHANGED);
                            break;
                        case  "HasNotesRunsOn":
                            if (data != null)
                                bindings.Update_ViewModel_HasNotesRunsOn(data.HasNotesRunsOn, DATA_CHANGED);
                            break;
                        case  "NotesRunsOnHint":
                            if (data != null)
                                bindings.Update_ViewModel_NotesRunsOnHint(data.NotesRunsOnHint, DATA_CHANGED);
                            break;
                        case  "NotesWhere":
                            if (data != null)
                                bindings.Update_ViewModel_NotesWhere(data.NotesWhere, DATA_CHANGED);
                            break;
                        case  "NotesRunsOn":
                            if (data != null)
                                bindings.Update_ViewModel_NotesRunsOn(data.NotesRunsOn, DATA_CHANGED);
                            break;
                        case  "CapturePaused":
                            if (data != null)
                                bindings.Update_ViewModel_CapturePaused(data.CapturePaused, DATA_CHANGED);
                            break;
                        case  "CaptureMode":
                            if (data != null)
                                bindings.Update_ViewModel_CaptureMode(data.CaptureMode, DATA_CHANGED);
                            break;
                        case  "CapturePlace":
                            if (data != null)
                                bindings.Update_ViewModel_CapturePlace(data.CapturePlace, DATA_CHANGED);
                            break;
                        // Each CodingMode case pushes only its own value. Raising
                        // "CodingModeTurningOff" does not refresh CodingModeTurnOffText, even when
                        // both change together.
                        case  "CodingModeDetail":
                            if (data != null)
                                bindings.Update_ViewModel_CodingModeDetail(data.CodingModeDetail, DATA_CHANGED);
                            break;
                        case  "CodingDetailUnderPill":
                            if (data != null)
                                bindings.Update_ViewModel_CodingDetailUnderPill(data.CodingDetailUnderPill, DATA_CHANGED);
                            break;
                        case  "CodingModeTurnOffText":
                            if (data != null)
                                bindings.Update_ViewModel_CodingModeTurnOffText(data.CodingModeTurnOffText, DATA_CHANGED);
                            break;
                        case  "CodingModeTurnOffName":
                            if (data != null)
                                bindings.Update_ViewModel_CodingModeTurnOffName(data.CodingModeTurnOffName, DATA_CHANGED);
                            break;
                        case  "CodingModeTurningOff":
                            if (data != null)
                                bindings.Update_ViewModel_CodingModeTurningOff(data.CodingModeTurningOff, DATA_CHANGED);
                            break;
                        case  "CodingModePlace":
                            if (data != null)
                                bindings.Update_ViewModel_CodingModePlace(data.CodingModePlace, DATA_CHANGED);
                            break;
                        // The DesktopMode cases behave like the CodingMode ones above: one exact
                        // name per case, one value pushed, nothing else read.
                        case  "DesktopModeTip":
                            if (data != null)
                                bindings.Update_ViewModel_DesktopModeTip(data.DesktopModeTip, DATA_CHANGED);
                            break;
                        case  "DesktopModeTurnOffText":
                            if (data != null)
                                bindings.Update_ViewModel_DesktopModeTurnOffText(data.DesktopModeTurnOffText, DATA_CHANGED);
                            break;
                        case  "DesktopModeTurnOffName":
                            if (data != null)
                                bindings.Update_ViewModel_DesktopModeTurnOffName(data.DesktopModeTurnOffName, DATA_CHANGED);
                            break;
                        case  "DesktopModeTurningOff":
                            if (data != null)
                                bindings.Update_ViewModel_DesktopModeTurningOff(data.DesktopModeTurningOff, DATA_CHANGED);
                            break;
                        case  "DesktopModePlace":
                            if (data != null)
                                bindings.Update_ViewModel_DesktopModePlace(data.DesktopModePlace, DATA_CHANGED);
                            break;
                        // If the view model raises a name that differs from this string, for
                        // example a hard-coded literal with a typo, no case matches and the view
                        // keeps its last pushed value without any error. A later empty-name event
                        // would still pick up the current value through the full-refresh block.
                        case  "CanRepeatTranslation":
                            if (data != null)
                                bindings.Update_ViewModel_CanRepeatTranslation(data.CanRepeatTranslation, DATA_CHANGED);
                            break;
                        case  "TranslatePlace":
                            if (data != null)
                                bindings.Update_ViewModel_TranslatePlace(data.TranslatePlace, DATA_CHANGED);
                            break;
                        case  "CallStartedAt":
                            if (data != null)
                                bindings.Update_ViewModel_CallStartedAt(data.CallStartedAt, DATA_CHANGED);
                            break;
                        // OrbActivity and OrbLevel are matched like every other name. This method
                        // does no throttling or merging of its own.
                        case  "OrbActivity":
                            if (data != null)
                                bindings.Update_ViewModel_OrbActivity(data.OrbActivity, DATA_CHANGED);
                            break;
                        // This method does not batch across events. Each notification, however
                        // frequent, goes through the switch once and ends in its own
                        // CompleteUpdate call.
                        case  "OrbLevel":
                            if (data != null)
                                bindings.Update_ViewModel_OrbLevel(data.OrbLevel, DATA_CHANGED);
                            break;
                    }
                    // This line is reached after a matched case, after an unmatched name, and when
                    // data was null. Every event that finds the bindings and carries a non-empty
                    // name therefore ends in exactly one CompleteUpdate, just like the
                    // full-refresh path above.
                    bindings.CompleteUpdate(DATA_CHANGED);
                }
            }
        }
    }
}

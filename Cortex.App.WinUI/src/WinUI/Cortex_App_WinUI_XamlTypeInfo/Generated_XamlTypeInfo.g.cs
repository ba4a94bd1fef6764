namespace Cortex.App.WinUI.Cortex_App_WinUI_XamlTypeInfo
{
    using global::System;
    using global::System.Collections.Generic;
    partial class XamlTypeInfoProvider
    {
        private global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> otherProviders = new global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    Microsoft.UI.Xaml.Markup.IXamlMetadataProvider p;
                    p = new Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    otherProviders.Add(p);
                    _otherProviders = otherProviders;
                }
                return _otherProviders;
            }
        }

        private Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            Microsoft.UI.Xaml.Markup.IXamlType otherXType = null;
            Microsoft.UI.Xaml.Markup.IXamlType foundXType = null;

            foreach(Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                otherXType = xmp.GetXamlType(typeName);
                if (otherXType != null)
                {
                    if (otherXType.IsConstructible)
                    {
                        return otherXType;
                    }
                    else
                    {
                        foundXType = otherXType;
                    }
                }
            }
            return foundXType;
        }

        private Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(Type type)
        {
            Microsoft.UI.Xaml.Markup.IXamlType otherXType = null;
            Microsoft.UI.Xaml.Markup.IXamlType foundXType = null;

            foreach(Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                otherXType = xmp.GetXamlType(type);
                if (otherXType != null)
                {
                    if (otherXType.IsConstructible)
                    {
                        return otherXType;
                    }
                    else
                    {
                        foundXType = otherXType;
                    }
                }
            }
            return foundXType;
        }
        private object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources ;
        }
        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources = (global::System.Boolean) Value;
        }
        private object get_1_TranscriptTemplateSelector_UserBubble(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).UserBubble ;
        }
        private void set_1_TranscriptTemplateSelector_UserBubble(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).UserBubble = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_2_TranscriptTemplateSelector_AgentProse(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).AgentProse ;
        }
        private void set_2_TranscriptTemplateSelector_AgentProse(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).AgentProse = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_3_TranscriptTemplateSelector_MyLine(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).MyLine ;
        }
        private void set_3_TranscriptTemplateSelector_MyLine(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).MyLine = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_4_TranscriptTemplateSelector_TheirLine(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).TheirLine ;
        }
        private void set_4_TranscriptTemplateSelector_TheirLine(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).TheirLine = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_5_TranscriptTemplateSelector_CardRow(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).CardRow ;
        }
        private void set_5_TranscriptTemplateSelector_CardRow(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).CardRow = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_6_TranscriptTemplateSelector_Notes(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Notes ;
        }
        private void set_6_TranscriptTemplateSelector_Notes(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Notes = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_7_TranscriptTemplateSelector_TicketForm(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).TicketForm ;
        }
        private void set_7_TranscriptTemplateSelector_TicketForm(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).TicketForm = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_8_TranscriptTemplateSelector_Weather(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Weather ;
        }
        private void set_8_TranscriptTemplateSelector_Weather(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Weather = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_9_TranscriptTemplateSelector_Email(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Email ;
        }
        private void set_9_TranscriptTemplateSelector_Email(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Email = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_10_TranscriptTemplateSelector_Movie(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Movie ;
        }
        private void set_10_TranscriptTemplateSelector_Movie(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Movie = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_11_TranscriptTemplateSelector_Score(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Score ;
        }
        private void set_11_TranscriptTemplateSelector_Score(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Score = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_12_TranscriptTemplateSelector_Media(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Media ;
        }
        private void set_12_TranscriptTemplateSelector_Media(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Media = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_13_TranscriptTemplateSelector_Video(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Video ;
        }
        private void set_13_TranscriptTemplateSelector_Video(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Video = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_14_TranscriptTemplateSelector_ResultLink(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).ResultLink ;
        }
        private void set_14_TranscriptTemplateSelector_ResultLink(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).ResultLink = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_15_TranscriptTemplateSelector_Job(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Job ;
        }
        private void set_15_TranscriptTemplateSelector_Job(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).Job = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_16_TranscriptTemplateSelector_DesktopTask(object instance)
        {
            return ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).DesktopTask ;
        }
        private void set_16_TranscriptTemplateSelector_DesktopTask(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranscriptTemplateSelector)instance).DesktopTask = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_17_CallColumn_IsBubble(object instance)
        {
            return ((global::Cortex.App.Call.CallColumn)instance).IsBubble ;
        }
        private void set_17_CallColumn_IsBubble(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallColumn)instance).IsBubble = (global::System.Boolean) Value;
        }
        private object get_18_CallColumn_IsLine(object instance)
        {
            return ((global::Cortex.App.Call.CallColumn)instance).IsLine ;
        }
        private void set_18_CallColumn_IsLine(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallColumn)instance).IsLine = (global::System.Boolean) Value;
        }
        private object get_19_McpActionApprovalCardView_Card(object instance)
        {
            return ((global::Cortex.App.Call.McpApproval.McpActionApprovalCardView)instance).Card ;
        }
        private void set_19_McpActionApprovalCardView_Card(object instance, object Value)
        {
            ((global::Cortex.App.Call.McpApproval.McpActionApprovalCardView)instance).Card = (global::Cortex.App.Call.McpApproval.McpActionApprovalCardViewModel) Value;
        }
        private object get_20_DesktopTaskCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.DesktopTaskCardView)instance).Entry ;
        }
        private void set_20_DesktopTaskCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.DesktopTaskCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_21_DesktopTaskCardView_Task(object instance)
        {
            return ((global::Cortex.App.Call.DesktopTaskCardView)instance).Task ;
        }
        private object get_22_JobLineCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.JobLineCardView)instance).Entry ;
        }
        private void set_22_JobLineCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.JobLineCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_23_JobLineCardView_Job(object instance)
        {
            return ((global::Cortex.App.Call.JobLineCardView)instance).Job ;
        }
        private object get_24_ResultLinkCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.ResultLinkCardView)instance).Entry ;
        }
        private void set_24_ResultLinkCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.ResultLinkCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_25_ResultLinkCardView_Link(object instance)
        {
            return ((global::Cortex.App.Call.ResultLinkCardView)instance).Link ;
        }
        private object get_26_ResultLinkCardView_Spoken(object instance)
        {
            return ((global::Cortex.App.Call.ResultLinkCardView)instance).Spoken ;
        }
        private object get_27_ResultLinkCardView_Address(object instance)
        {
            return ((global::Cortex.App.Call.ResultLinkCardView)instance).Address ;
        }
        private object get_28_MediaCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.MediaCardView)instance).Entry ;
        }
        private void set_28_MediaCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.MediaCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_29_MediaCardView_Media(object instance)
        {
            return ((global::Cortex.App.Call.MediaCardView)instance).Media ;
        }
        private object get_30_MediaCardView_Videos(object instance)
        {
            return ((global::Cortex.App.Call.MediaCardView)instance).Videos ;
        }
        private object get_31_ScoreCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.ScoreCardView)instance).Entry ;
        }
        private void set_31_ScoreCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.ScoreCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_32_ScoreCardView_Games(object instance)
        {
            return ((global::Cortex.App.Call.ScoreCardView)instance).Games ;
        }
        private object get_33_MovieCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.MovieCardView)instance).Entry ;
        }
        private void set_33_MovieCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.MovieCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_34_MovieCardView_Title(object instance)
        {
            return ((global::Cortex.App.Call.MovieCardView)instance).Title ;
        }
        private object get_35_MovieCardView_When(object instance)
        {
            return ((global::Cortex.App.Call.MovieCardView)instance).When ;
        }
        private object get_36_MovieCardView_Link(object instance)
        {
            return ((global::Cortex.App.Call.MovieCardView)instance).Link ;
        }
        private object get_37_MovieCardView_Theaters(object instance)
        {
            return ((global::Cortex.App.Call.MovieCardView)instance).Theaters ;
        }
        private object get_38_EmailCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.EmailCardView)instance).Entry ;
        }
        private void set_38_EmailCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.EmailCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_39_EmailCardView_Summary(object instance)
        {
            return ((global::Cortex.App.Call.EmailCardView)instance).Summary ;
        }
        private object get_40_EmailCardView_Rows(object instance)
        {
            return ((global::Cortex.App.Call.EmailCardView)instance).Rows ;
        }
        private object get_41_WeatherCardView_Entry(object instance)
        {
            return ((global::Cortex.App.Call.WeatherCardView)instance).Entry ;
        }
        private void set_41_WeatherCardView_Entry(object instance, object Value)
        {
            ((global::Cortex.App.Call.WeatherCardView)instance).Entry = (global::Cortex.App.ViewModels.TranscriptEntry) Value;
        }
        private object get_42_WeatherCardView_Card(object instance)
        {
            return ((global::Cortex.App.Call.WeatherCardView)instance).Card ;
        }
        private object get_43_WeatherCardView_Today(object instance)
        {
            return ((global::Cortex.App.Call.WeatherCardView)instance).Today ;
        }
        private object get_44_TicketFormCardView_Card(object instance)
        {
            return ((global::Cortex.App.Call.TicketForm.TicketFormCardView)instance).Card ;
        }
        private void set_44_TicketFormCardView_Card(object instance, object Value)
        {
            ((global::Cortex.App.Call.TicketForm.TicketFormCardView)instance).Card = (global::Cortex.App.Call.TicketForm.TicketFormCardViewModel) Value;
        }
        private object get_45_CallCopyButton_Text(object instance)
        {
            return ((global::Cortex.App.Call.CallCopyButton)instance).Text ;
        }
        private void set_45_CallCopyButton_Text(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallCopyButton)instance).Text = (global::System.String) Value;
        }
        private object get_46_CallCopyButton_Label(object instance)
        {
            return ((global::Cortex.App.Call.CallCopyButton)instance).Label ;
        }
        private void set_46_CallCopyButton_Label(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallCopyButton)instance).Label = (global::System.String) Value;
        }
        private object get_47_CallCopyButton_IsCopied(object instance)
        {
            return ((global::Cortex.App.Call.CallCopyButton)instance).IsCopied ;
        }
        private object get_48_CallCopyButton_Source(object instance)
        {
            return ((global::Cortex.App.Call.CallCopyButton)instance).Source ;
        }
        private void set_48_CallCopyButton_Source(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallCopyButton)instance).Source = (global::System.Func<System.String>) Value;
        }
        private object get_49_TranslateLineMenu_Host(object instance)
        {
            return global::Cortex.App.Call.TranslateLineMenu.GetHost((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_49_TranslateLineMenu_Host(object instance, object Value)
        {
            global::Cortex.App.Call.TranslateLineMenu.SetHost((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::System.Boolean) Value);
        }
        private object get_50_TranslateLineMenu_HasCopy(object instance)
        {
            return global::Cortex.App.Call.TranslateLineMenu.GetHasCopy((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_50_TranslateLineMenu_HasCopy(object instance, object Value)
        {
            global::Cortex.App.Call.TranslateLineMenu.SetHasCopy((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::System.Boolean) Value);
        }
        private object get_51_CallLift_Radius(object instance)
        {
            return ((global::Cortex.App.Call.CallLift)instance).Radius ;
        }
        private void set_51_CallLift_Radius(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallLift)instance).Radius = (global::System.Double) Value;
        }
        private object get_52_RebrandTexture_Layout(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandTexture)instance).Layout ;
        }
        private void set_52_RebrandTexture_Layout(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandTexture)instance).Layout = (global::Cortex.App.Theme.RebrandTextureLayout) Value;
        }
        private object get_53_CallToggleButton_IsActive(object instance)
        {
            return ((global::Cortex.App.Call.CallToggleButton)instance).IsActive ;
        }
        private void set_53_CallToggleButton_IsActive(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallToggleButton)instance).IsActive = (global::System.Boolean) Value;
        }
        private object get_54_CodingSessionPanelView_Panel(object instance)
        {
            return ((global::Cortex.App.Call.Coding.CodingSessionPanelView)instance).Panel ;
        }
        private void set_54_CodingSessionPanelView_Panel(object instance, object Value)
        {
            ((global::Cortex.App.Call.Coding.CodingSessionPanelView)instance).Panel = (global::Cortex.App.Call.Coding.CodingSessionPanelViewModel) Value;
        }
        private object get_55_CallStatusBars_IsLive(object instance)
        {
            return ((global::Cortex.App.Call.CallStatusBars)instance).IsLive ;
        }
        private void set_55_CallStatusBars_IsLive(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallStatusBars)instance).IsLive = (global::System.Boolean) Value;
        }
        private object get_56_CallStatusBars_Foreground(object instance)
        {
            return ((global::Cortex.App.Call.CallStatusBars)instance).Foreground ;
        }
        private void set_56_CallStatusBars_Foreground(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallStatusBars)instance).Foreground = (global::Microsoft.UI.Xaml.Media.Brush) Value;
        }
        private object get_57_Capsule_Shape(object instance)
        {
            return global::Cortex.App.Theme.Capsule.GetShape((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_57_Capsule_Shape(object instance, object Value)
        {
            global::Cortex.App.Theme.Capsule.SetShape((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::System.Boolean) Value);
        }
        private object get_58_CodingGuideView_Guide(object instance)
        {
            return ((global::Cortex.App.Call.Coding.CodingGuideView)instance).Guide ;
        }
        private void set_58_CodingGuideView_Guide(object instance, object Value)
        {
            ((global::Cortex.App.Call.Coding.CodingGuideView)instance).Guide = (global::Cortex.App.Call.Coding.CodingGuide) Value;
        }
        private object get_59_TranslateCaptionsPanel_Call(object instance)
        {
            return ((global::Cortex.App.Call.TranslateCaptionsPanel)instance).Call ;
        }
        private void set_59_TranslateCaptionsPanel_Call(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranslateCaptionsPanel)instance).Call = (global::Cortex.App.ViewModels.CallViewModel) Value;
        }
        private object get_60_TranslatePickerPanel_Picker(object instance)
        {
            return ((global::Cortex.App.Call.TranslatePickerPanel)instance).Picker ;
        }
        private void set_60_TranslatePickerPanel_Picker(object instance, object Value)
        {
            ((global::Cortex.App.Call.TranslatePickerPanel)instance).Picker = (global::Cortex.App.ViewModels.TranslatePickerViewModel) Value;
        }
        private object get_61_TranslatePickerPanel_Rest(object instance)
        {
            return ((global::Cortex.App.Call.TranslatePickerPanel)instance).Rest ;
        }
        private object get_62_ModesPickerPanel_Picker(object instance)
        {
            return ((global::Cortex.App.Modes.ModesPickerPanel)instance).Picker ;
        }
        private void set_62_ModesPickerPanel_Picker(object instance, object Value)
        {
            ((global::Cortex.App.Modes.ModesPickerPanel)instance).Picker = (global::Cortex.App.Modes.ModesPickerViewModel) Value;
        }
        private object get_63_RebrandOrb_Tone(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Tone ;
        }
        private void set_63_RebrandOrb_Tone(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Tone = (global::Cortex.App.Theme.RebrandOrbTone) Value;
        }
        private object get_64_RebrandOrb_Entrance(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Entrance ;
        }
        private void set_64_RebrandOrb_Entrance(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Entrance = (global::System.Boolean) Value;
        }
        private object get_65_RebrandOrb_Activity(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Activity ;
        }
        private void set_65_RebrandOrb_Activity(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Activity = (global::Cortex.Core.Appearance.Orb.OrbActivity) Value;
        }
        private object get_66_RebrandOrb_Level(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Level ;
        }
        private void set_66_RebrandOrb_Level(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Level = (global::System.Double) Value;
        }
        private object get_67_RebrandOrb_IsArmed(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).IsArmed ;
        }
        private void set_67_RebrandOrb_IsArmed(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).IsArmed = (global::System.Boolean) Value;
        }
        private object get_68_RebrandOrb_IsPressed(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).IsPressed ;
        }
        private void set_68_RebrandOrb_IsPressed(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).IsPressed = (global::System.Boolean) Value;
        }
        private object get_69_RebrandOrb_BreathesAtRest(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).BreathesAtRest ;
        }
        private void set_69_RebrandOrb_BreathesAtRest(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).BreathesAtRest = (global::System.Boolean) Value;
        }
        private object get_70_RebrandOrb_Ink(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Ink ;
        }
        private void set_70_RebrandOrb_Ink(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Ink = (global::Windows.UI.Color) Value;
        }
        private object get_71_RebrandOrb_LevelReadingGap(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).LevelReadingGap ;
        }
        private void set_71_RebrandOrb_LevelReadingGap(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).LevelReadingGap = (global::System.TimeSpan) Value;
        }
        private object get_72_RebrandOrb_Glow(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Glow ;
        }
        private void set_72_RebrandOrb_Glow(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Glow = (global::Cortex.Core.Appearance.Orb.OrbGlow) Value;
        }
        private object get_73_RebrandOrb_OnLight(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).OnLight ;
        }
        private void set_73_RebrandOrb_OnLight(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).OnLight = (global::System.Boolean) Value;
        }
        private object get_74_RebrandOrb_LitAtRest(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).LitAtRest ;
        }
        private void set_74_RebrandOrb_LitAtRest(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).LitAtRest = (global::System.Boolean) Value;
        }
        private object get_75_RebrandOrb_DrawnBox(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).DrawnBox ;
        }
        private void set_75_RebrandOrb_DrawnBox(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).DrawnBox = (global::System.Double) Value;
        }
        private object get_76_RebrandOrb_Attention(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Attention ;
        }
        private void set_76_RebrandOrb_Attention(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Attention = (global::System.Boolean) Value;
        }
        private object get_77_RebrandOrb_Bloom(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).Bloom ;
        }
        private void set_77_RebrandOrb_Bloom(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).Bloom = (global::System.Int32) Value;
        }
        private object get_78_RebrandOrb_DrawInterval(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandOrb)instance).DrawInterval ;
        }
        private void set_78_RebrandOrb_DrawInterval(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandOrb)instance).DrawInterval = (global::System.Nullable<global::System.TimeSpan>) Value;
        }
        private object get_79_CallView_ViewModel(object instance)
        {
            return ((global::Cortex.App.Call.CallView)instance).ViewModel ;
        }
        private object get_80_CallView_IslandSwitch(object instance)
        {
            return ((global::Cortex.App.Call.CallView)instance).IslandSwitch ;
        }
        private void set_80_CallView_IslandSwitch(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallView)instance).IslandSwitch = (global::System.Action<global::Cortex.App.Island.IslandSwitchTarget>) Value;
        }
        private object get_81_CallPillLabel_Text(object instance)
        {
            return ((global::Cortex.App.Call.CallPillLabel)instance).Text ;
        }
        private void set_81_CallPillLabel_Text(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallPillLabel)instance).Text = (global::System.String) Value;
        }
        private object get_82_CallPillLabel_IsBusy(object instance)
        {
            return ((global::Cortex.App.Call.CallPillLabel)instance).IsBusy ;
        }
        private void set_82_CallPillLabel_IsBusy(object instance, object Value)
        {
            ((global::Cortex.App.Call.CallPillLabel)instance).IsBusy = (global::System.Boolean) Value;
        }
        private object get_83_WpfRounding_Natural(object instance)
        {
            return global::Cortex.App.Theme.WpfRounding.GetNatural((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_83_WpfRounding_Natural(object instance, object Value)
        {
            global::Cortex.App.Theme.WpfRounding.SetNatural((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::System.Boolean) Value);
        }
        private object get_84_WpfRounding_Height(object instance)
        {
            return global::Cortex.App.Theme.WpfRounding.GetHeight((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_84_WpfRounding_Height(object instance, object Value)
        {
            global::Cortex.App.Theme.WpfRounding.SetHeight((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::System.Boolean) Value);
        }
        private object get_85_Tracking_Pixels(object instance)
        {
            return global::Cortex.App.Theme.Tracking.GetPixels((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_85_Tracking_Pixels(object instance, object Value)
        {
            global::Cortex.App.Theme.Tracking.SetPixels((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::System.Double) Value);
        }
        private object get_86_WeatherDayView_Day(object instance)
        {
            return ((global::Cortex.App.Call.WeatherDayView)instance).Day ;
        }
        private object get_87_RebrandSearchField_Text(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandSearchField)instance).Text ;
        }
        private void set_87_RebrandSearchField_Text(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandSearchField)instance).Text = (global::System.String) Value;
        }
        private object get_88_RebrandSearchField_Placeholder(object instance)
        {
            return ((global::Cortex.App.Theme.RebrandSearchField)instance).Placeholder ;
        }
        private void set_88_RebrandSearchField_Placeholder(object instance, object Value)
        {
            ((global::Cortex.App.Theme.RebrandSearchField)instance).Placeholder = (global::System.String) Value;
        }
        private object get_89_ItemsRepeater_ItemTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTemplate ;
        }
        private void set_89_ItemsRepeater_ItemTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTemplate = Value;
        }
        private object get_90_ItemsRepeater_Background(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).Background ;
        }
        private void set_90_ItemsRepeater_Background(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).Background = (global::Microsoft.UI.Xaml.Media.Brush) Value;
        }
        private object get_91_ItemsRepeater_HorizontalCacheLength(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).HorizontalCacheLength ;
        }
        private void set_91_ItemsRepeater_HorizontalCacheLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).HorizontalCacheLength = (global::System.Double) Value;
        }
        private object get_92_ItemsRepeater_ItemTransitionProvider(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTransitionProvider ;
        }
        private void set_92_ItemsRepeater_ItemTransitionProvider(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTransitionProvider = (global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider) Value;
        }
        private object get_93_ItemsRepeater_ItemsSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemsSource ;
        }
        private void set_93_ItemsRepeater_ItemsSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemsSource = Value;
        }
        private object get_94_ItemsRepeater_ItemsSourceView(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemsSourceView ;
        }
    }
}

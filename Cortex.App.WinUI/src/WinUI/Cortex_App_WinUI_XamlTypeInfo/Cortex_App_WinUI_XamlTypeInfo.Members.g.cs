namespace Cortex.App.WinUI.Cortex_App_WinUI_XamlTypeInfo {

    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Markup;
    using global::Microsoft.UI.Xaml.Controls;
    using global::Microsoft.UI.Xaml.Controls.Primitives;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Input;
    using global::Microsoft.UI.Xaml.Interop;
    using global::Microsoft.UI.Xaml.Media;
    using global::Microsoft.UI.Xaml.Media.Animation;

    using global::System;

    using global::Cortex.App.ViewModels;
    using global::Cortex.Wire.Voice;


    internal partial class XamlTypeInfoProvider {
        private IXamlMember CreateXamlMember(string longMemberName) {
            XamlMember xamlMember = null; 
            XamlUserType userType;

            switch(longMemberName) {
                case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                    xamlMember = new XamlMember(this, "UseCompactResources","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_0_XamlControlsResources_UseCompactResources;
                    xamlMember.Setter = set_0_XamlControlsResources_UseCompactResources;
                    break;
                // Cortex.App.Call.TranscriptTemplateSelector
                case "Cortex.App.Call.TranscriptTemplateSelector.UserBubble":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "UserBubble","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_1_TranscriptTemplateSelector_UserBubble;
                    xamlMember.Setter = set_1_TranscriptTemplateSelector_UserBubble;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.AgentProse":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "AgentProse","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_2_TranscriptTemplateSelector_AgentProse;
                    xamlMember.Setter = set_2_TranscriptTemplateSelector_AgentProse;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.MyLine":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "MyLine","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_3_TranscriptTemplateSelector_MyLine;
                    xamlMember.Setter = set_3_TranscriptTemplateSelector_MyLine;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.TheirLine":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "TheirLine","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_4_TranscriptTemplateSelector_TheirLine;
                    xamlMember.Setter = set_4_TranscriptTemplateSelector_TheirLine;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.CardRow":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "CardRow","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_5_TranscriptTemplateSelector_CardRow;
                    xamlMember.Setter = set_5_TranscriptTemplateSelector_CardRow;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Notes":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Notes","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_6_TranscriptTemplateSelector_Notes;
                    xamlMember.Setter = set_6_TranscriptTemplateSelector_Notes;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.TicketForm":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "TicketForm","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_7_TranscriptTemplateSelector_TicketForm;
                    xamlMember.Setter = set_7_TranscriptTemplateSelector_TicketForm;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Weather":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Weather","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_8_TranscriptTemplateSelector_Weather;
                    xamlMember.Setter = set_8_TranscriptTemplateSelector_Weather;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Email":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Email","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_9_TranscriptTemplateSelector_Email;
                    xamlMember.Setter = set_9_TranscriptTemplateSelector_Email;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Movie":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Movie","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_10_TranscriptTemplateSelector_Movie;
                    xamlMember.Setter = set_10_TranscriptTemplateSelector_Movie;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Score":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Score","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_11_TranscriptTemplateSelector_Score;
                    xamlMember.Setter = set_11_TranscriptTemplateSelector_Score;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Media":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Media","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_12_TranscriptTemplateSelector_Media;
                    xamlMember.Setter = set_12_TranscriptTemplateSelector_Media;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Video":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Video","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_13_TranscriptTemplateSelector_Video;
                    xamlMember.Setter = set_13_TranscriptTemplateSelector_Video;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.ResultLink":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "ResultLink","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_14_TranscriptTemplateSelector_ResultLink;
                    xamlMember.Setter = set_14_TranscriptTemplateSelector_ResultLink;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.Job":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "Job","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_15_TranscriptTemplateSelector_Job;
                    xamlMember.Setter = set_15_TranscriptTemplateSelector_Job;
                    break;
                case "Cortex.App.Call.TranscriptTemplateSelector.DesktopTask":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranscriptTemplateSelector");
                    xamlMember = new XamlMember(this, "DesktopTask","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_16_TranscriptTemplateSelector_DesktopTask;
                    xamlMember.Setter = set_16_TranscriptTemplateSelector_DesktopTask;
                    break;
                // Cortex.App.Call.CallColumn
                case "Cortex.App.Call.CallColumn.IsBubble":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallColumn");
                    xamlMember = new XamlMember(this, "IsBubble","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_17_CallColumn_IsBubble;
                    xamlMember.Setter = set_17_CallColumn_IsBubble;
                    break;
                case "Cortex.App.Call.CallColumn.IsLine":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallColumn");
                    xamlMember = new XamlMember(this, "IsLine","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_18_CallColumn_IsLine;
                    xamlMember.Setter = set_18_CallColumn_IsLine;
                    break;
                // Cortex.App.Call.McpApproval.McpActionApprovalCardView
                case "Cortex.App.Call.McpApproval.McpActionApprovalCardView.Card":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.McpApproval.McpActionApprovalCardView");
                    xamlMember = new XamlMember(this, "Card","Cortex.App.Call.McpApproval.McpActionApprovalCardViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_19_McpActionApprovalCardView_Card;
                    xamlMember.Setter = set_19_McpActionApprovalCardView_Card;
                    break;
                // Cortex.App.Call.DesktopTaskCardView
                case "Cortex.App.Call.DesktopTaskCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.DesktopTaskCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_20_DesktopTaskCardView_Entry;
                    xamlMember.Setter = set_20_DesktopTaskCardView_Entry;
                    break;
                case "Cortex.App.Call.DesktopTaskCardView.Task":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.DesktopTaskCardView");
                    xamlMember = new XamlMember(this, "Task","Cortex.App.ViewModels.DesktopTaskLineViewModel");
                    xamlMember.Getter = get_21_DesktopTaskCardView_Task;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.JobLineCardView
                case "Cortex.App.Call.JobLineCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.JobLineCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_22_JobLineCardView_Entry;
                    xamlMember.Setter = set_22_JobLineCardView_Entry;
                    break;
                case "Cortex.App.Call.JobLineCardView.Job":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.JobLineCardView");
                    xamlMember = new XamlMember(this, "Job","Cortex.App.ViewModels.JobLineViewModel");
                    xamlMember.Getter = get_23_JobLineCardView_Job;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.ResultLinkCardView
                case "Cortex.App.Call.ResultLinkCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.ResultLinkCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_24_ResultLinkCardView_Entry;
                    xamlMember.Setter = set_24_ResultLinkCardView_Entry;
                    break;
                case "Cortex.App.Call.ResultLinkCardView.Link":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.ResultLinkCardView");
                    xamlMember = new XamlMember(this, "Link","Cortex.Core.Voice.ResultLinkRef");
                    xamlMember.Getter = get_25_ResultLinkCardView_Link;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.ResultLinkCardView.Spoken":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.ResultLinkCardView");
                    xamlMember = new XamlMember(this, "Spoken","String");
                    xamlMember.Getter = get_26_ResultLinkCardView_Spoken;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.ResultLinkCardView.Address":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.ResultLinkCardView");
                    xamlMember = new XamlMember(this, "Address","String");
                    xamlMember.Getter = get_27_ResultLinkCardView_Address;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.MediaCardView
                case "Cortex.App.Call.MediaCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MediaCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_28_MediaCardView_Entry;
                    xamlMember.Setter = set_28_MediaCardView_Entry;
                    break;
                case "Cortex.App.Call.MediaCardView.Media":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MediaCardView");
                    xamlMember = new XamlMember(this, "Media","Cortex.Core.Voice.MediaCardRef");
                    xamlMember.Getter = get_29_MediaCardView_Media;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.MediaCardView.Videos":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MediaCardView");
                    xamlMember = new XamlMember(this, "Videos","System.Collections.Generic.IReadOnlyList`1<Cortex.Core.Voice.VideoCardRef>");
                    xamlMember.Getter = get_30_MediaCardView_Videos;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.ScoreCardView
                case "Cortex.App.Call.ScoreCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.ScoreCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_31_ScoreCardView_Entry;
                    xamlMember.Setter = set_31_ScoreCardView_Entry;
                    break;
                case "Cortex.App.Call.ScoreCardView.Games":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.ScoreCardView");
                    xamlMember = new XamlMember(this, "Games","System.Collections.Generic.IReadOnlyList`1<Cortex.App.Call.GameRow>");
                    xamlMember.Getter = get_32_ScoreCardView_Games;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.MovieCardView
                case "Cortex.App.Call.MovieCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MovieCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_33_MovieCardView_Entry;
                    xamlMember.Setter = set_33_MovieCardView_Entry;
                    break;
                case "Cortex.App.Call.MovieCardView.Title":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MovieCardView");
                    xamlMember = new XamlMember(this, "Title","String");
                    xamlMember.Getter = get_34_MovieCardView_Title;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.MovieCardView.When":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MovieCardView");
                    xamlMember = new XamlMember(this, "When","String");
                    xamlMember.Getter = get_35_MovieCardView_When;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.MovieCardView.Link":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MovieCardView");
                    xamlMember = new XamlMember(this, "Link","String");
                    xamlMember.Getter = get_36_MovieCardView_Link;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.MovieCardView.Theaters":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.MovieCardView");
                    xamlMember = new XamlMember(this, "Theaters","System.Collections.Generic.IReadOnlyList`1<Cortex.App.Call.TheaterRow>");
                    xamlMember.Getter = get_37_MovieCardView_Theaters;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.EmailCardView
                case "Cortex.App.Call.EmailCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.EmailCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_38_EmailCardView_Entry;
                    xamlMember.Setter = set_38_EmailCardView_Entry;
                    break;
                case "Cortex.App.Call.EmailCardView.Summary":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.EmailCardView");
                    xamlMember = new XamlMember(this, "Summary","String");
                    xamlMember.Getter = get_39_EmailCardView_Summary;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.EmailCardView.Rows":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.EmailCardView");
                    xamlMember = new XamlMember(this, "Rows","System.Collections.Generic.IReadOnlyList`1<Cortex.App.Call.EmailRow>");
                    xamlMember.Getter = get_40_EmailCardView_Rows;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.WeatherCardView
                case "Cortex.App.Call.WeatherCardView.Entry":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.WeatherCardView");
                    xamlMember = new XamlMember(this, "Entry","Cortex.App.ViewModels.TranscriptEntry");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_41_WeatherCardView_Entry;
                    xamlMember.Setter = set_41_WeatherCardView_Entry;
                    break;
                case "Cortex.App.Call.WeatherCardView.Card":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.WeatherCardView");
                    xamlMember = new XamlMember(this, "Card","Cortex.Wire.Voice.WeatherCard");
                    xamlMember.Getter = get_42_WeatherCardView_Card;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.WeatherCardView.Today":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.WeatherCardView");
                    xamlMember = new XamlMember(this, "Today","Cortex.Wire.Voice.WeatherDay");
                    xamlMember.Getter = get_43_WeatherCardView_Today;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Call.TicketForm.TicketFormCardView
                case "Cortex.App.Call.TicketForm.TicketFormCardView.Card":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TicketForm.TicketFormCardView");
                    xamlMember = new XamlMember(this, "Card","Cortex.App.Call.TicketForm.TicketFormCardViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_44_TicketFormCardView_Card;
                    xamlMember.Setter = set_44_TicketFormCardView_Card;
                    break;
                // Cortex.App.Call.CallCopyButton
                case "Cortex.App.Call.CallCopyButton.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallCopyButton");
                    xamlMember = new XamlMember(this, "Text","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_45_CallCopyButton_Text;
                    xamlMember.Setter = set_45_CallCopyButton_Text;
                    break;
                case "Cortex.App.Call.CallCopyButton.Label":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallCopyButton");
                    xamlMember = new XamlMember(this, "Label","String");
                    xamlMember.Getter = get_46_CallCopyButton_Label;
                    xamlMember.Setter = set_46_CallCopyButton_Label;
                    break;
                case "Cortex.App.Call.CallCopyButton.IsCopied":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallCopyButton");
                    xamlMember = new XamlMember(this, "IsCopied","Boolean");
                    xamlMember.Getter = get_47_CallCopyButton_IsCopied;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.CallCopyButton.Source":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallCopyButton");
                    xamlMember = new XamlMember(this, "Source","System.Func`1<String>");
                    xamlMember.Getter = get_48_CallCopyButton_Source;
                    xamlMember.Setter = set_48_CallCopyButton_Source;
                    break;
                // Cortex.App.Call.TranslateLineMenu
                case "Cortex.App.Call.TranslateLineMenu.Host":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranslateLineMenu");
                    xamlMember = new XamlMember(this, "Host","Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_49_TranslateLineMenu_Host;
                    xamlMember.Setter = set_49_TranslateLineMenu_Host;
                    break;
                case "Cortex.App.Call.TranslateLineMenu.HasCopy":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranslateLineMenu");
                    xamlMember = new XamlMember(this, "HasCopy","Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_50_TranslateLineMenu_HasCopy;
                    xamlMember.Setter = set_50_TranslateLineMenu_HasCopy;
                    break;
                // Cortex.App.Call.CallLift
                case "Cortex.App.Call.CallLift.Radius":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallLift");
                    xamlMember = new XamlMember(this, "Radius","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_51_CallLift_Radius;
                    xamlMember.Setter = set_51_CallLift_Radius;
                    break;
                case "Cortex.App.Theme.RebrandTexture.Layout":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandTexture");
                    xamlMember = new XamlMember(this, "Layout", "Cortex.App.Theme.RebrandTextureLayout");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_52_RebrandTexture_Layout;
                    xamlMember.Setter = set_52_RebrandTexture_Layout;
                    break;
                // Cortex.App.Call.CallToggleButton
                case "Cortex.App.Call.CallToggleButton.IsActive":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallToggleButton");
                    xamlMember = new XamlMember(this, "IsActive","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_53_CallToggleButton_IsActive;
                    xamlMember.Setter = set_53_CallToggleButton_IsActive;
                    break;
                // Cortex.App.Call.Coding.CodingSessionPanelView
                case "Cortex.App.Call.Coding.CodingSessionPanelView.Panel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.Coding.CodingSessionPanelView");
                    xamlMember = new XamlMember(this, "Panel","Cortex.App.Call.Coding.CodingSessionPanelViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_54_CodingSessionPanelView_Panel;
                    xamlMember.Setter = set_54_CodingSessionPanelView_Panel;
                    break;
                // Cortex.App.Call.CallStatusBars
                case "Cortex.App.Call.CallStatusBars.IsLive":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallStatusBars");
                    xamlMember = new XamlMember(this, "IsLive","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_55_CallStatusBars_IsLive;
                    xamlMember.Setter = set_55_CallStatusBars_IsLive;
                    break;
                case "Cortex.App.Call.CallStatusBars.Foreground":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallStatusBars");
                    xamlMember = new XamlMember(this, "Foreground","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_56_CallStatusBars_Foreground;
                    xamlMember.Setter = set_56_CallStatusBars_Foreground;
                    break;
                // Cortex.App.Theme.Capsule
                case "Cortex.App.Theme.Capsule.Shape":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.Capsule");
                    xamlMember = new XamlMember(this, "Shape", "Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_57_Capsule_Shape;
                    xamlMember.Setter = set_57_Capsule_Shape;
                    break;
                // Cortex.App.Call.Coding.CodingGuideView
                case "Cortex.App.Call.Coding.CodingGuideView.Guide":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.Coding.CodingGuideView");
                    xamlMember = new XamlMember(this, "Guide","Cortex.App.Call.Coding.CodingGuide");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_58_CodingGuideView_Guide;
                    xamlMember.Setter = set_58_CodingGuideView_Guide;
                    break;
                // Cortex.App.Call.TranslateCaptionsPanel
                case "Cortex.App.Call.TranslateCaptionsPanel.Call":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranslateCaptionsPanel");
                    xamlMember = new XamlMember(this, "Call","Cortex.App.ViewModels.CallViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_59_TranslateCaptionsPanel_Call;
                    xamlMember.Setter = set_59_TranslateCaptionsPanel_Call;
                    break;
                // Cortex.App.Call.TranslatePickerPanel
                case "Cortex.App.Call.TranslatePickerPanel.Picker":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranslatePickerPanel");
                    xamlMember = new XamlMember(this, "Picker","Cortex.App.ViewModels.TranslatePickerViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_60_TranslatePickerPanel_Picker;
                    xamlMember.Setter = set_60_TranslatePickerPanel_Picker;
                    break;
                case "Cortex.App.Call.TranslatePickerPanel.Rest":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.TranslatePickerPanel");
                    xamlMember = new XamlMember(this, "Rest","Double");
                    xamlMember.Getter = get_61_TranslatePickerPanel_Rest;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Modes.ModesPickerPanel
                case "Cortex.App.Modes.ModesPickerPanel.Picker":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Modes.ModesPickerPanel");
                    xamlMember = new XamlMember(this, "Picker","Cortex.App.Modes.ModesPickerViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_62_ModesPickerPanel_Picker;
                    xamlMember.Setter = set_62_ModesPickerPanel_Picker;
                    break;
                // Cortex.App.Theme.RebrandOrb
                case "Cortex.App.Theme.RebrandOrb.Tone":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Tone","Cortex.App.Theme.RebrandOrbTone");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_63_RebrandOrb_Tone;
                    xamlMember.Setter = set_63_RebrandOrb_Tone;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Entrance":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Entrance","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_64_RebrandOrb_Entrance;
                    xamlMember.Setter = set_64_RebrandOrb_Entrance;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Activity":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Activity","Cortex.Core.Appearance.Orb.OrbActivity");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_65_RebrandOrb_Activity;
                    xamlMember.Setter = set_65_RebrandOrb_Activity;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Level":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Level","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_66_RebrandOrb_Level;
                    xamlMember.Setter = set_66_RebrandOrb_Level;
                    break;
                case "Cortex.App.Theme.RebrandOrb.IsArmed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "IsArmed","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_67_RebrandOrb_IsArmed;
                    xamlMember.Setter = set_67_RebrandOrb_IsArmed;
                    break;
                case "Cortex.App.Theme.RebrandOrb.IsPressed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "IsPressed","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_68_RebrandOrb_IsPressed;
                    xamlMember.Setter = set_68_RebrandOrb_IsPressed;
                    break;
                case "Cortex.App.Theme.RebrandOrb.BreathesAtRest":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "BreathesAtRest","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_69_RebrandOrb_BreathesAtRest;
                    xamlMember.Setter = set_69_RebrandOrb_BreathesAtRest;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Ink":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Ink", "Windows.UI.Color");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_70_RebrandOrb_Ink;
                    xamlMember.Setter = set_70_RebrandOrb_Ink;
                    break;
                case "Cortex.App.Theme.RebrandOrb.LevelReadingGap":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "LevelReadingGap", "TimeSpan");
                    xamlMember.Getter = get_71_RebrandOrb_LevelReadingGap;
                    xamlMember.Setter = set_71_RebrandOrb_LevelReadingGap;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Glow":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Glow", "Cortex.Core.Appearance.Orb.OrbGlow");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_72_RebrandOrb_Glow;
                    xamlMember.Setter = set_72_RebrandOrb_Glow;
                    break;
                case "Cortex.App.Theme.RebrandOrb.OnLight":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "OnLight", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_73_RebrandOrb_OnLight;
                    xamlMember.Setter = set_73_RebrandOrb_OnLight;
                    break;
                case "Cortex.App.Theme.RebrandOrb.LitAtRest":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "LitAtRest", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_74_RebrandOrb_LitAtRest;
                    xamlMember.Setter = set_74_RebrandOrb_LitAtRest;
                    break;
                case "Cortex.App.Theme.RebrandOrb.DrawnBox":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "DrawnBox", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_75_RebrandOrb_DrawnBox;
                    xamlMember.Setter = set_75_RebrandOrb_DrawnBox;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Attention":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Attention", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_76_RebrandOrb_Attention;
                    xamlMember.Setter = set_76_RebrandOrb_Attention;
                    break;
                case "Cortex.App.Theme.RebrandOrb.Bloom":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "Bloom", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_77_RebrandOrb_Bloom;
                    xamlMember.Setter = set_77_RebrandOrb_Bloom;
                    break;
                case "Cortex.App.Theme.RebrandOrb.DrawInterval":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandOrb");
                    xamlMember = new XamlMember(this, "DrawInterval", "System.Nullable`1<System.TimeSpan>");
                    xamlMember.Getter = get_78_RebrandOrb_DrawInterval;
                    xamlMember.Setter = set_78_RebrandOrb_DrawInterval;
                    break;
                // Cortex.App.Call.CallView
                case "Cortex.App.Call.CallView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.ViewModels.CallViewModel");
                    xamlMember.Getter = get_79_CallView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Call.CallView.IslandSwitch":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallView");
                    xamlMember = new XamlMember(this, "IslandSwitch","System.Action`1<Cortex.App.Island.IslandSwitchTarget>");
                    xamlMember.Getter = get_80_CallView_IslandSwitch;
                    xamlMember.Setter = set_80_CallView_IslandSwitch;
                    break;
                // Cortex.App.Call.CallPillLabel
                case "Cortex.App.Call.CallPillLabel.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallPillLabel");
                    xamlMember = new XamlMember(this, "Text","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_81_CallPillLabel_Text;
                    xamlMember.Setter = set_81_CallPillLabel_Text;
                    break;
                case "Cortex.App.Call.CallPillLabel.IsBusy":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.CallPillLabel");
                    xamlMember = new XamlMember(this, "IsBusy","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_82_CallPillLabel_IsBusy;
                    xamlMember.Setter = set_82_CallPillLabel_IsBusy;
                    break;
                // Cortex.App.Theme.WpfRounding
                case "Cortex.App.Theme.WpfRounding.Natural":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.WpfRounding");
                    xamlMember = new XamlMember(this, "Natural", "Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_83_WpfRounding_Natural;
                    xamlMember.Setter = set_83_WpfRounding_Natural;
                    break;
                case "Cortex.App.Theme.WpfRounding.Height":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.WpfRounding");
                    xamlMember = new XamlMember(this, "Height", "Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_84_WpfRounding_Height;
                    xamlMember.Setter = set_84_WpfRounding_Height;
                    break;
                // Cortex.App.Theme.Tracking
                case "Cortex.App.Theme.Tracking.Pixels":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.Tracking");
                    xamlMember = new XamlMember(this, "Pixels", "Double");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_85_Tracking_Pixels;
                    xamlMember.Setter = set_85_Tracking_Pixels;
                    break;
                // Cortex.App.Call.WeatherDayView
                case "Cortex.App.Call.WeatherDayView.Day":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Call.WeatherDayView");
                    xamlMember = new XamlMember(this, "Day", "Cortex.Wire.Voice.WeatherDay");
                    xamlMember.Getter = get_86_WeatherDayView_Day;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.RebrandSearchField
                case "Cortex.App.Theme.RebrandSearchField.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandSearchField");
                    xamlMember = new XamlMember(this, "Text", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_87_RebrandSearchField_Text;
                    xamlMember.Setter = set_87_RebrandSearchField_Text;
                    break;
                case "Cortex.App.Theme.RebrandSearchField.Placeholder":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandSearchField");
                    xamlMember = new XamlMember(this, "Placeholder", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_88_RebrandSearchField_Placeholder;
                    xamlMember.Setter = set_88_RebrandSearchField_Placeholder;
                    break;
                // Microsoft.UI.Xaml.Controls.ItemsRepeater
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "ItemTemplate","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_89_ItemsRepeater_ItemTemplate;
                    xamlMember.Setter = set_89_ItemsRepeater_ItemTemplate;
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Background":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "Background","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_90_ItemsRepeater_Background;
                    xamlMember.Setter = set_90_ItemsRepeater_Background;
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.HorizontalCacheLength":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "HorizontalCacheLength","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_91_ItemsRepeater_HorizontalCacheLength;
                    xamlMember.Setter = set_91_ItemsRepeater_HorizontalCacheLength;
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTransitionProvider":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "ItemTransitionProvider","Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_92_ItemsRepeater_ItemTransitionProvider;
                    xamlMember.Setter = set_92_ItemsRepeater_ItemTransitionProvider;
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSource":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "ItemsSource","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_93_ItemsRepeater_ItemsSource;
                    xamlMember.Setter = set_93_ItemsRepeater_ItemsSource;
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSourceView":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "ItemsSourceView","Microsoft.UI.Xaml.Controls.ItemsSourceView");
                    xamlMember.Getter = get_94_ItemsRepeater_ItemsSourceView;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Layout":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "Layout","Microsoft.UI.Xaml.Controls.Layout");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_95_ItemsRepeater_Layout;
                    xamlMember.Setter = set_95_ItemsRepeater_Layout;
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.VerticalCacheLength":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new XamlMember(this, "VerticalCacheLength","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_96_ItemsRepeater_VerticalCacheLength;
                    xamlMember.Setter = set_96_ItemsRepeater_VerticalCacheLength;
                    break;
                // Cortex.App.Theme.KernedTextBlock
                case "Cortex.App.Theme.KernedTextBlock.Kerning":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.KernedTextBlock");
                    xamlMember = new XamlMember(this, "Kerning", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_97_KernedTextBlock_Kerning;
                    xamlMember.Setter = set_97_KernedTextBlock_Kerning;
                    break;
                case "Cortex.App.Theme.KernedTextBlock.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.KernedTextBlock");
                    xamlMember = new XamlMember(this, "Text", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_98_KernedTextBlock_Text;
                    xamlMember.Setter = set_98_KernedTextBlock_Text;
                    break;
                // Cortex.App.Theme.ThemeDictionary
                case "Cortex.App.Theme.ThemeDictionary.Light":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.ThemeDictionary");
                    xamlMember = new XamlMember(this, "Light", "String");
                    xamlMember.Getter = get_99_ThemeDictionary_Light;
                    xamlMember.Setter = set_99_ThemeDictionary_Light;
                    break;
                case "Cortex.App.Theme.ThemeDictionary.Dark":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.ThemeDictionary");
                    xamlMember = new XamlMember(this, "Dark", "String");
                    xamlMember.Getter = get_100_ThemeDictionary_Dark;
                    xamlMember.Setter = set_100_ThemeDictionary_Dark;
                    break;
                // Cortex.App.Island.DockedOrbAskLabel
                case "Cortex.App.Island.DockedOrbAskLabel.IsShown":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbAskLabel");
                    xamlMember = new XamlMember(this, "IsShown","Boolean");
                    xamlMember.Getter = get_101_DockedOrbAskLabel_IsShown;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbAskLabel.Meeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbAskLabel");
                    xamlMember = new XamlMember(this, "Meeting","Cortex.App.Island.IslandMeetingViewModel");
                    xamlMember.Getter = get_102_DockedOrbAskLabel_Meeting;
                    xamlMember.Setter = set_102_DockedOrbAskLabel_Meeting;
                    break;
                case "Cortex.App.Island.DockedOrbAskLabel.Allowed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbAskLabel");
                    xamlMember = new XamlMember(this, "Allowed","Boolean");
                    xamlMember.Getter = get_103_DockedOrbAskLabel_Allowed;
                    xamlMember.Setter = set_103_DockedOrbAskLabel_Allowed;
                    break;
                case "Cortex.App.Island.DockedOrbAskLabel.CanReveal":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbAskLabel");
                    xamlMember = new XamlMember(this, "CanReveal","Boolean");
                    xamlMember.Getter = get_104_DockedOrbAskLabel_CanReveal;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Island.DockedOrbBadge
                case "Cortex.App.Island.DockedOrbBadge.IsShown":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbBadge");
                    xamlMember = new XamlMember(this, "IsShown","Boolean");
                    xamlMember.Getter = get_105_DockedOrbBadge_IsShown;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Island.DockedOrbCardSurface
                case "Cortex.App.Island.DockedOrbCardSurface.Wide":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCardSurface");
                    xamlMember = new XamlMember(this, "Wide","Boolean");
                    xamlMember.Setter = set_106_DockedOrbCardSurface_Wide;
                    break;
                // Cortex.App.Island.IslandCallView
                case "Cortex.App.Island.IslandCallView.OffersAttach":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "OffersAttach","Boolean");
                    xamlMember.Getter = get_107_IslandCallView_OffersAttach;
                    xamlMember.Setter = set_107_IslandCallView_OffersAttach;
                    break;
                case "Cortex.App.Island.IslandCallView.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Island.IslandCallPage");
                    xamlMember.Getter = get_108_IslandCallView_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.Call":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "Call","Cortex.App.ViewModels.CallViewModel");
                    xamlMember.Getter = get_109_IslandCallView_Call;
                    xamlMember.Setter = set_109_IslandCallView_Call;
                    break;
                case "Cortex.App.Island.IslandCallView.CanInterrupt":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "CanInterrupt","Boolean");
                    xamlMember.Getter = get_110_IslandCallView_CanInterrupt;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.IsTyping":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "IsTyping","Boolean");
                    xamlMember.Getter = get_111_IslandCallView_IsTyping;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.KeepsTypedDraft":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "KeepsTypedDraft","Boolean");
                    xamlMember.Getter = get_112_IslandCallView_KeepsTypedDraft;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.CanType":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "CanType","Boolean");
                    xamlMember.Getter = get_113_IslandCallView_CanType;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.CanChangeMode":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "CanChangeMode","Boolean");
                    xamlMember.Getter = get_114_IslandCallView_CanChangeMode;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.Mode":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "Mode","System.Nullable`1<Cortex.App.Modes.CortexMode>");
                    xamlMember.Getter = get_115_IslandCallView_Mode;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.ModeOff":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "ModeOff","Cortex.App.Island.IslandModeOff");
                    xamlMember.Getter = get_116_IslandCallView_ModeOff;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.DictatesBeside":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "DictatesBeside","Boolean");
                    xamlMember.Getter = get_117_IslandCallView_DictatesBeside;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.Waiting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "Waiting","System.Nullable`1<Cortex.App.Island.IslandWaiting>");
                    xamlMember.Getter = get_118_IslandCallView_Waiting;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandCallView.CanStopTask":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCallView");
                    xamlMember = new XamlMember(this, "CanStopTask","Boolean");
                    xamlMember.Getter = get_119_IslandCallView_CanStopTask;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Island.MeetingParticipantsPane
                case "Cortex.App.Island.MeetingParticipantsPane.Model":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.MeetingParticipantsPane");
                    xamlMember = new XamlMember(this, "Model","Cortex.App.Island.MeetingParticipantsViewModel");
                    xamlMember.Getter = get_120_MeetingParticipantsPane_Model;
                    xamlMember.Setter = set_120_MeetingParticipantsPane_Model;
                    break;
                // Cortex.App.Island.TourClipPane
                case "Cortex.App.Island.TourClipPane.Stage":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.TourClipPane");
                    xamlMember = new XamlMember(this, "Stage","Cortex.App.Modes.Tour.TourClipStage");
                    xamlMember.Getter = get_121_TourClipPane_Stage;
                    xamlMember.Setter = set_121_TourClipPane_Stage;
                    break;
                // Cortex.App.Island.DockedOrbMeetingView
                case "Cortex.App.Island.DockedOrbMeetingView.Meeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbMeetingView");
                    xamlMember = new XamlMember(this, "Meeting","Cortex.App.Island.IslandMeetingViewModel");
                    xamlMember.Getter = get_122_DockedOrbMeetingView_Meeting;
                    xamlMember.Setter = set_122_DockedOrbMeetingView_Meeting;
                    break;
                case "Cortex.App.Island.DockedOrbMeetingView.ListenClock":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbMeetingView");
                    xamlMember = new XamlMember(this, "ListenClock","System.Func`1<System.DateTimeOffset>");
                    xamlMember.Setter = set_123_DockedOrbMeetingView_ListenClock;
                    break;
                // Cortex.App.Island.DockedOrbCard
                case "Cortex.App.Island.DockedOrbCard.CallView":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "CallView","Cortex.App.Island.IslandCallView");
                    xamlMember.Getter = get_124_DockedOrbCard_CallView;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.MoreButton":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "MoreButton","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_125_DockedOrbCard_MoreButton;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.MeetingView":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "MeetingView","Cortex.App.Island.DockedOrbMeetingView");
                    xamlMember.Getter = get_126_DockedOrbCard_MeetingView;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.HoldsMeeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "HoldsMeeting","Boolean");
                    xamlMember.Getter = get_127_DockedOrbCard_HoldsMeeting;
                    xamlMember.Setter = set_127_DockedOrbCard_HoldsMeeting;
                    break;
                case "Cortex.App.Island.DockedOrbCard.CallContent":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "CallContent","Object");
                    xamlMember.Getter = get_128_DockedOrbCard_CallContent;
                    xamlMember.Setter = set_128_DockedOrbCard_CallContent;
                    break;
                case "Cortex.App.Island.DockedOrbCard.Participants":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "Participants","Cortex.App.Island.MeetingParticipantsViewModel");
                    xamlMember.Getter = get_129_DockedOrbCard_Participants;
                    xamlMember.Setter = set_129_DockedOrbCard_Participants;
                    break;
                case "Cortex.App.Island.DockedOrbCard.TourClip":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "TourClip","Cortex.App.Modes.Tour.TourClipStage");
                    xamlMember.Getter = get_130_DockedOrbCard_TourClip;
                    xamlMember.Setter = set_130_DockedOrbCard_TourClip;
                    break;
                case "Cortex.App.Island.DockedOrbCard.PanelContent":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "PanelContent","Cortex.App.Island.IslandPanelContent");
                    xamlMember.Getter = get_131_DockedOrbCard_PanelContent;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.FooterHeight":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "FooterHeight","Double");
                    xamlMember.Getter = get_132_DockedOrbCard_FooterHeight;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.IsFull":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "IsFull","Boolean");
                    xamlMember.Getter = get_133_DockedOrbCard_IsFull;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.IsFullCall":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "IsFullCall","Boolean");
                    xamlMember.Getter = get_134_DockedOrbCard_IsFullCall;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.IsOpen":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "IsOpen","Boolean");
                    xamlMember.Getter = get_135_DockedOrbCard_IsOpen;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.Layout":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "Layout","System.Nullable`1<Cortex.App.Island.DockedOrbLayout>");
                    xamlMember.Getter = get_136_DockedOrbCard_Layout;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.CardSize":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "CardSize","Cortex.App.Island.IslandSize");
                    xamlMember.Getter = get_137_DockedOrbCard_CardSize;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbCard.BoundsHeight":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "BoundsHeight","Double");
                    xamlMember.Getter = get_138_DockedOrbCard_BoundsHeight;
                    xamlMember.Setter = set_138_DockedOrbCard_BoundsHeight;
                    break;
                case "Cortex.App.Island.DockedOrbCard.BoundsWidth":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "BoundsWidth","Double");
                    xamlMember.Getter = get_139_DockedOrbCard_BoundsWidth;
                    xamlMember.Setter = set_139_DockedOrbCard_BoundsWidth;
                    break;
                case "Cortex.App.Island.DockedOrbCard.Tuning":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbCard");
                    xamlMember = new XamlMember(this, "Tuning","Cortex.App.Island.DockedOrbTuning");
                    xamlMember.Getter = get_140_DockedOrbCard_Tuning;
                    xamlMember.Setter = set_140_DockedOrbCard_Tuning;
                    break;
                // Cortex.App.Island.DockedOrbDoneLine
                case "Cortex.App.Island.DockedOrbDoneLine.Line":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbDoneLine");
                    xamlMember = new XamlMember(this, "Line","Cortex.App.Island.DockedOrbDoneLineContent");
                    xamlMember.Getter = get_141_DockedOrbDoneLine_Line;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbDoneLine.IsShowing":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbDoneLine");
                    xamlMember = new XamlMember(this, "IsShowing","Boolean");
                    xamlMember.Getter = get_142_DockedOrbDoneLine_IsShowing;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbDoneLine.Withheld":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbDoneLine");
                    xamlMember = new XamlMember(this, "Withheld","Boolean");
                    xamlMember.Getter = get_143_DockedOrbDoneLine_Withheld;
                    xamlMember.Setter = set_143_DockedOrbDoneLine_Withheld;
                    break;
                // Cortex.App.Island.DockedOrbHoverPill
                case "Cortex.App.Island.DockedOrbHoverPill.IsShown":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbHoverPill");
                    xamlMember = new XamlMember(this, "IsShown","Boolean");
                    xamlMember.Getter = get_144_DockedOrbHoverPill_IsShown;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbHoverPill.Allowed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbHoverPill");
                    xamlMember = new XamlMember(this, "Allowed","Boolean");
                    xamlMember.Getter = get_145_DockedOrbHoverPill_Allowed;
                    xamlMember.Setter = set_145_DockedOrbHoverPill_Allowed;
                    break;
                case "Cortex.App.Island.DockedOrbHoverPill.PointerOverOrb":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbHoverPill");
                    xamlMember = new XamlMember(this, "PointerOverOrb","Boolean");
                    xamlMember.Getter = get_146_DockedOrbHoverPill_PointerOverOrb;
                    xamlMember.Setter = set_146_DockedOrbHoverPill_PointerOverOrb;
                    break;
                // Cortex.App.Island.DockedOrbListenPill
                case "Cortex.App.Island.DockedOrbListenPill.Clock":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbListenPill");
                    xamlMember = new XamlMember(this, "Clock","System.Func`1<System.DateTimeOffset>");
                    xamlMember.Getter = get_147_DockedOrbListenPill_Clock;
                    xamlMember.Setter = set_147_DockedOrbListenPill_Clock;
                    break;
                case "Cortex.App.Island.DockedOrbListenPill.ListeningOnly":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbListenPill");
                    xamlMember = new XamlMember(this, "ListeningOnly","Boolean");
                    xamlMember.Getter = get_148_DockedOrbListenPill_ListeningOnly;
                    xamlMember.Setter = set_148_DockedOrbListenPill_ListeningOnly;
                    break;
                case "Cortex.App.Island.DockedOrbListenPill.IsShown":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbListenPill");
                    xamlMember = new XamlMember(this, "IsShown","Boolean");
                    xamlMember.Getter = get_149_DockedOrbListenPill_IsShown;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbListenPill.Meeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbListenPill");
                    xamlMember = new XamlMember(this, "Meeting","Cortex.App.Island.IslandMeetingViewModel");
                    xamlMember.Getter = get_150_DockedOrbListenPill_Meeting;
                    xamlMember.Setter = set_150_DockedOrbListenPill_Meeting;
                    break;
                case "Cortex.App.Island.DockedOrbListenPill.Allowed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbListenPill");
                    xamlMember = new XamlMember(this, "Allowed","Boolean");
                    xamlMember.Getter = get_151_DockedOrbListenPill_Allowed;
                    xamlMember.Setter = set_151_DockedOrbListenPill_Allowed;
                    break;
                // Cortex.App.Island.DockedOrbRecPill
                case "Cortex.App.Island.DockedOrbRecPill.Meeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbRecPill");
                    xamlMember = new XamlMember(this, "Meeting","Cortex.App.Island.IslandMeetingViewModel");
                    xamlMember.Getter = get_152_DockedOrbRecPill_Meeting;
                    xamlMember.Setter = set_152_DockedOrbRecPill_Meeting;
                    break;
                case "Cortex.App.Island.DockedOrbRecPill.IsShown":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbRecPill");
                    xamlMember = new XamlMember(this, "IsShown","Boolean");
                    xamlMember.Getter = get_153_DockedOrbRecPill_IsShown;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.DockedOrbRecPill.Allowed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.DockedOrbRecPill");
                    xamlMember = new XamlMember(this, "Allowed","Boolean");
                    xamlMember.Getter = get_154_DockedOrbRecPill_Allowed;
                    xamlMember.Setter = set_154_DockedOrbRecPill_Allowed;
                    break;
                // Cortex.App.Island.IslandCardView
                case "Cortex.App.Island.IslandCardView.Limit":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandCardView");
                    xamlMember = new XamlMember(this, "Limit","Double");
                    xamlMember.Getter = get_155_IslandCardView_Limit;
                    xamlMember.Setter = set_155_IslandCardView_Limit;
                    break;
                // Cortex.App.Island.IslandModeSegments
                case "Cortex.App.Island.IslandModeSegments.Items":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandModeSegments");
                    xamlMember = new XamlMember(this, "Items","System.Collections.Generic.IReadOnlyList`1<Cortex.App.Island.IslandModeSegment>");
                    xamlMember.Getter = get_156_IslandModeSegments_Items;
                    xamlMember.Setter = set_156_IslandModeSegments_Items;
                    break;
                // Cortex.App.Island.IslandLanguages
                case "Cortex.App.Island.IslandLanguages.Picker":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandLanguages");
                    xamlMember = new XamlMember(this, "Picker","Cortex.App.ViewModels.TranslatePickerViewModel");
                    xamlMember.Getter = get_157_IslandLanguages_Picker;
                    xamlMember.Setter = set_157_IslandLanguages_Picker;
                    break;
                // Cortex.App.Island.IslandReplyText
                case "Cortex.App.Island.IslandReplyText.Limit":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandReplyText");
                    xamlMember = new XamlMember(this, "Limit","Double");
                    xamlMember.Getter = get_158_IslandReplyText_Limit;
                    xamlMember.Setter = set_158_IslandReplyText_Limit;
                    break;
                case "Cortex.App.Island.IslandReplyText.LineHeight":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandReplyText");
                    xamlMember = new XamlMember(this, "LineHeight","Double");
                    xamlMember.Getter = get_159_IslandReplyText_LineHeight;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandReplyText.TextStyle":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandReplyText");
                    xamlMember = new XamlMember(this, "TextStyle","Microsoft.UI.Xaml.Style");
                    xamlMember.Getter = get_160_IslandReplyText_TextStyle;
                    xamlMember.Setter = set_160_IslandReplyText_TextStyle;
                    break;
                case "Cortex.App.Island.IslandReplyText.Ink":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandReplyText");
                    xamlMember = new XamlMember(this, "Ink","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.Getter = get_161_IslandReplyText_Ink;
                    xamlMember.Setter = set_161_IslandReplyText_Ink;
                    break;
                case "Cortex.App.Island.IslandReplyText.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandReplyText");
                    xamlMember = new XamlMember(this, "Text","String");
                    xamlMember.Getter = get_162_IslandReplyText_Text;
                    xamlMember.Setter = set_162_IslandReplyText_Text;
                    break;
                // Microsoft.UI.Xaml.Controls.ProgressRing
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsActive":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new XamlMember(this, "IsActive","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_163_ProgressRing_IsActive;
                    xamlMember.Setter = set_163_ProgressRing_IsActive;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsIndeterminate":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new XamlMember(this, "IsIndeterminate","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_164_ProgressRing_IsIndeterminate;
                    xamlMember.Setter = set_164_ProgressRing_IsIndeterminate;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Maximum":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new XamlMember(this, "Maximum","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_165_ProgressRing_Maximum;
                    xamlMember.Setter = set_165_ProgressRing_Maximum;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Minimum":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new XamlMember(this, "Minimum","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_166_ProgressRing_Minimum;
                    xamlMember.Setter = set_166_ProgressRing_Minimum;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.TemplateSettings":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings");
                    xamlMember.Getter = get_167_ProgressRing_TemplateSettings;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Value":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new XamlMember(this, "Value","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_168_ProgressRing_Value;
                    xamlMember.Setter = set_168_ProgressRing_Value;
                    break;
                // Cortex.App.Island.IslandTailText
                case "Cortex.App.Island.IslandTailText.Lines":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandTailText");
                    xamlMember = new XamlMember(this, "Lines","Int32");
                    xamlMember.Getter = get_169_IslandTailText_Lines;
                    xamlMember.Setter = set_169_IslandTailText_Lines;
                    break;
                case "Cortex.App.Island.IslandTailText.TextStyle":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandTailText");
                    xamlMember = new XamlMember(this, "TextStyle","Microsoft.UI.Xaml.Style");
                    xamlMember.Getter = get_170_IslandTailText_TextStyle;
                    xamlMember.Setter = set_170_IslandTailText_TextStyle;
                    break;
                case "Cortex.App.Island.IslandTailText.Ink":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandTailText");
                    xamlMember = new XamlMember(this, "Ink","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.Getter = get_171_IslandTailText_Ink;
                    xamlMember.Setter = set_171_IslandTailText_Ink;
                    break;
                case "Cortex.App.Island.IslandTailText.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandTailText");
                    xamlMember = new XamlMember(this, "Text","String");
                    xamlMember.Getter = get_172_IslandTailText_Text;
                    xamlMember.Setter = set_172_IslandTailText_Text;
                    break;
                // Cortex.App.Island.IslandMeetingView
                case "Cortex.App.Island.IslandMeetingView.Meeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandMeetingView");
                    xamlMember = new XamlMember(this, "Meeting","Cortex.App.Island.IslandMeetingViewModel");
                    xamlMember.Getter = get_173_IslandMeetingView_Meeting;
                    xamlMember.Setter = set_173_IslandMeetingView_Meeting;
                    break;
                // Cortex.App.Island.IslandModesView
                case "Cortex.App.Island.IslandModesView.Picker":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandModesView");
                    xamlMember = new XamlMember(this, "Picker","Cortex.App.Modes.ModesPickerViewModel");
                    xamlMember.Getter = get_174_IslandModesView_Picker;
                    xamlMember.Setter = set_174_IslandModesView_Picker;
                    break;
                // Cortex.App.Island.IslandSurface
                case "Cortex.App.Island.IslandSurface.ShowsScrap":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandSurface");
                    xamlMember = new XamlMember(this, "ShowsScrap","Boolean");
                    xamlMember.Setter = set_175_IslandSurface_ShowsScrap;
                    break;
                // Cortex.App.Island.IslandWindow
                case "Cortex.App.Island.IslandWindow.ModesPicker":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "ModesPicker","Cortex.App.Modes.ModesPickerViewModel");
                    xamlMember.Getter = get_176_IslandWindow_ModesPicker;
                    xamlMember.Setter = set_176_IslandWindow_ModesPicker;
                    break;
                case "Cortex.App.Island.IslandWindow.PanelContent":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "PanelContent","Cortex.App.Island.IslandPanelContent");
                    xamlMember.Getter = get_177_IslandWindow_PanelContent;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.PillOut":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "PillOut","Boolean");
                    xamlMember.Getter = get_178_IslandWindow_PillOut;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.Meeting":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "Meeting","Cortex.App.Island.IslandMeetingViewModel");
                    xamlMember.Getter = get_179_IslandWindow_Meeting;
                    xamlMember.Setter = set_179_IslandWindow_Meeting;
                    break;
                case "Cortex.App.Island.IslandWindow.IsFullCall":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "IsFullCall","Boolean");
                    xamlMember.Getter = get_180_IslandWindow_IsFullCall;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.MenuState":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "MenuState","System.Func`1<Cortex.App.Island.IslandMenuState>");
                    xamlMember.Getter = get_181_IslandWindow_MenuState;
                    xamlMember.Setter = set_181_IslandWindow_MenuState;
                    break;
                case "Cortex.App.Island.IslandWindow.MenuShowsShrink":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "MenuShowsShrink","Boolean");
                    xamlMember.Getter = get_182_IslandWindow_MenuShowsShrink;
                    xamlMember.Setter = set_182_IslandWindow_MenuShowsShrink;
                    break;
                case "Cortex.App.Island.IslandWindow.State":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "State","Cortex.App.Island.IslandState");
                    xamlMember.Getter = get_183_IslandWindow_State;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.Phase":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "Phase","Cortex.App.Island.IslandPhase");
                    xamlMember.Getter = get_184_IslandWindow_Phase;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.IsPanelOpen":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "IsPanelOpen","Boolean");
                    xamlMember.Getter = get_185_IslandWindow_IsPanelOpen;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.IsVisible":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "IsVisible","Boolean");
                    xamlMember.Getter = get_186_IslandWindow_IsVisible;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.Hwnd":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "Hwnd","System.IntPtr");
                    xamlMember.Getter = get_187_IslandWindow_Hwnd;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Island.IslandWindow.CallContent":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "CallContent","Object");
                    xamlMember.Getter = get_188_IslandWindow_CallContent;
                    xamlMember.Setter = set_188_IslandWindow_CallContent;
                    break;
                case "Cortex.App.Island.IslandWindow.RootElement":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Island.IslandWindow");
                    xamlMember = new XamlMember(this, "RootElement","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_189_IslandWindow_RootElement;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Modes.ModesView
                case "Cortex.App.Modes.ModesView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Modes.ModesView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Modes.ModesViewModel");
                    xamlMember.Getter = get_190_ModesView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Modes.ModesView.InTree":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Modes.ModesView");
                    xamlMember = new XamlMember(this, "InTree","Boolean");
                    xamlMember.Getter = get_191_ModesView_InTree;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.WpfCentring
                case "Cortex.App.Theme.WpfCentring.Horizontal":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.WpfCentring");
                    xamlMember = new XamlMember(this, "Horizontal", "Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_192_WpfCentring_Horizontal;
                    xamlMember.Setter = set_192_WpfCentring_Horizontal;
                    break;
                // Cortex.App.Pages.Details.ApprovalsView
                case "Cortex.App.Pages.Details.ApprovalsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ApprovalsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.ApprovalsViewModel");
                    xamlMember.Getter = get_193_ApprovalsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.BriefingDetailView
                case "Cortex.App.Pages.Details.BriefingDetailView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.BriefingDetailView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.BriefingDetailViewModel");
                    xamlMember.Getter = get_194_BriefingDetailView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.PriorityDot
                case "Cortex.App.Pages.Details.PriorityDot.Priority":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.PriorityDot");
                    xamlMember = new XamlMember(this, "Priority","Cortex.Core.Features.Briefing.BriefingPriority");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_195_PriorityDot_Priority;
                    xamlMember.Setter = set_195_PriorityDot_Priority;
                    break;
                // Cortex.App.Pages.Details.BriefingFeedView
                case "Cortex.App.Pages.Details.BriefingFeedView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.BriefingFeedView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.BriefingFeedViewModel");
                    xamlMember.Getter = get_196_BriefingFeedView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Details.BriefingFeedView.StudioActions":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.BriefingFeedView");
                    xamlMember = new XamlMember(this, "StudioActions","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_197_BriefingFeedView_StudioActions;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.ReadableColumn
                case "Cortex.App.Theme.ReadableColumn.Cap":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.ReadableColumn");
                    xamlMember = new XamlMember(this, "Cap","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_198_ReadableColumn_Cap;
                    xamlMember.Setter = set_198_ReadableColumn_Cap;
                    break;
                // Cortex.App.Pages.Details.ClockPicker
                case "Cortex.App.Pages.Details.ClockPicker.BoxStyle":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ClockPicker");
                    xamlMember = new XamlMember(this, "BoxStyle","Microsoft.UI.Xaml.Style");
                    xamlMember.Getter = get_199_ClockPicker_BoxStyle;
                    xamlMember.Setter = set_199_ClockPicker_BoxStyle;
                    break;
                case "Cortex.App.Pages.Details.ClockPicker.Clock":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ClockPicker");
                    xamlMember = new XamlMember(this, "Clock","Cortex.App.Pages.Details.ClockField");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_200_ClockPicker_Clock;
                    xamlMember.Setter = set_200_ClockPicker_Clock;
                    break;
                case "Cortex.App.Pages.Details.ClockPicker.FlushEnd":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ClockPicker");
                    xamlMember = new XamlMember(this, "FlushEnd","Boolean");
                    xamlMember.Getter = get_201_ClockPicker_FlushEnd;
                    xamlMember.Setter = set_201_ClockPicker_FlushEnd;
                    break;
                // Cortex.App.Pages.Details.BriefingSettingsView
                case "Cortex.App.Pages.Details.BriefingSettingsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.BriefingSettingsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.BriefingSettingsViewModel");
                    xamlMember.Getter = get_202_BriefingSettingsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.SettingsDropdown
                case "Cortex.App.Theme.SettingsDropdown.ItemsSource":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsDropdown");
                    xamlMember = new XamlMember(this, "ItemsSource","System.Collections.IEnumerable");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_203_SettingsDropdown_ItemsSource;
                    xamlMember.Setter = set_203_SettingsDropdown_ItemsSource;
                    break;
                case "Cortex.App.Theme.SettingsDropdown.SelectedItem":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsDropdown");
                    xamlMember = new XamlMember(this, "SelectedItem","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_204_SettingsDropdown_SelectedItem;
                    xamlMember.Setter = set_204_SettingsDropdown_SelectedItem;
                    break;
                case "Cortex.App.Theme.SettingsDropdown.DisplayMemberPath":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsDropdown");
                    xamlMember = new XamlMember(this, "DisplayMemberPath","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_205_SettingsDropdown_DisplayMemberPath;
                    xamlMember.Setter = set_205_SettingsDropdown_DisplayMemberPath;
                    break;
                case "Cortex.App.Theme.SettingsDropdown.SeparatesFirst":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsDropdown");
                    xamlMember = new XamlMember(this, "SeparatesFirst","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_206_SettingsDropdown_SeparatesFirst;
                    xamlMember.Setter = set_206_SettingsDropdown_SeparatesFirst;
                    break;
                // Cortex.App.Pages.Details.CommuteCallSettingsView
                case "Cortex.App.Pages.Details.CommuteCallSettingsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.CommuteCallSettingsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.CommuteCallSettingsViewModel");
                    xamlMember.Getter = get_207_CommuteCallSettingsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.ListDetailView
                case "Cortex.App.Pages.Details.ListDetailView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ListDetailView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.ListDetailViewModel");
                    xamlMember.Getter = get_208_ListDetailView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.ListsView
                case "Cortex.App.Pages.Details.ListsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ListsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.ListsViewModel");
                    xamlMember.Getter = get_209_ListsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.PhoneVerificationView
                case "Cortex.App.Pages.Details.PhoneVerificationView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.PhoneVerificationView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.PhoneVerificationViewModel");
                    xamlMember.Getter = get_210_PhoneVerificationView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.ScheduleDetailView
                case "Cortex.App.Pages.Details.ScheduleDetailView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ScheduleDetailView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.ScheduleDetailViewModel");
                    xamlMember.Getter = get_211_ScheduleDetailView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.ScheduleFormView
                case "Cortex.App.Pages.Details.ScheduleFormView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.ScheduleFormView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.ScheduleFormViewModel");
                    xamlMember.Getter = get_212_ScheduleFormView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Details.SchedulesView
                case "Cortex.App.Pages.Details.SchedulesView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.SchedulesView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Details.SchedulesViewModel");
                    xamlMember.Getter = get_213_SchedulesView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Details.SchedulesView.NewScheduleLabel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Details.SchedulesView");
                    xamlMember = new XamlMember(this, "NewScheduleLabel","String");
                    xamlMember.Getter = get_214_SchedulesView_NewScheduleLabel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.GlassPanel
                case "Cortex.App.Theme.GlassPanel.Art":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.GlassPanel");
                    xamlMember = new XamlMember(this, "Art","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_215_GlassPanel_Art;
                    xamlMember.Setter = set_215_GlassPanel_Art;
                    break;
                // Microsoft.UI.Xaml.Controls.StackLayout
                case "Microsoft.UI.Xaml.Controls.StackLayout.Spacing":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.StackLayout");
                    xamlMember = new XamlMember(this, "Spacing","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_216_StackLayout_Spacing;
                    xamlMember.Setter = set_216_StackLayout_Spacing;
                    break;
                case "Microsoft.UI.Xaml.Controls.StackLayout.Orientation":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.StackLayout");
                    xamlMember = new XamlMember(this, "Orientation","Microsoft.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_217_StackLayout_Orientation;
                    xamlMember.Setter = set_217_StackLayout_Orientation;
                    break;
                case "Microsoft.UI.Xaml.Controls.Layout.IndexBasedLayoutOrientation":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Layout");
                    xamlMember = new XamlMember(this, "IndexBasedLayoutOrientation","Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation");
                    xamlMember.Getter = get_218_Layout_IndexBasedLayoutOrientation;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Home.DemoFrontHero
                case "Cortex.App.Pages.Home.DemoFrontHero.Front":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Home.DemoFrontHero");
                    xamlMember = new XamlMember(this, "Front","Cortex.App.DemoMode.DemoFrontViewModel");
                    xamlMember.Getter = get_219_DemoFrontHero_Front;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Home.DemoSettingsView
                case "Cortex.App.Pages.Home.DemoSettingsView.Settings":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Home.DemoSettingsView");
                    xamlMember = new XamlMember(this, "Settings","Cortex.App.DemoMode.DemoSettingsViewModel");
                    xamlMember.Getter = get_220_DemoSettingsView_Settings;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.EmptyStateView
                case "Cortex.App.Theme.EmptyStateView.Glyph":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "Glyph","String");
                    xamlMember.Getter = get_221_EmptyStateView_Glyph;
                    xamlMember.Setter = set_221_EmptyStateView_Glyph;
                    break;
                case "Cortex.App.Theme.EmptyStateView.Title":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "Title","String");
                    xamlMember.Getter = get_222_EmptyStateView_Title;
                    xamlMember.Setter = set_222_EmptyStateView_Title;
                    break;
                case "Cortex.App.Theme.EmptyStateView.Message":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "Message","String");
                    xamlMember.Getter = get_223_EmptyStateView_Message;
                    xamlMember.Setter = set_223_EmptyStateView_Message;
                    break;
                case "Cortex.App.Theme.EmptyStateView.PrimaryTitle":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "PrimaryTitle","String");
                    xamlMember.Getter = get_224_EmptyStateView_PrimaryTitle;
                    xamlMember.Setter = set_224_EmptyStateView_PrimaryTitle;
                    break;
                case "Cortex.App.Theme.EmptyStateView.PrimaryCommand":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "PrimaryCommand","System.Windows.Input.ICommand");
                    xamlMember.Getter = get_225_EmptyStateView_PrimaryCommand;
                    xamlMember.Setter = set_225_EmptyStateView_PrimaryCommand;
                    break;
                case "Cortex.App.Theme.EmptyStateView.SecondaryTitle":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "SecondaryTitle","String");
                    xamlMember.Getter = get_226_EmptyStateView_SecondaryTitle;
                    xamlMember.Setter = set_226_EmptyStateView_SecondaryTitle;
                    break;
                case "Cortex.App.Theme.EmptyStateView.SecondaryCommand":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.EmptyStateView");
                    xamlMember = new XamlMember(this, "SecondaryCommand","System.Windows.Input.ICommand");
                    xamlMember.Getter = get_227_EmptyStateView_SecondaryCommand;
                    xamlMember.Setter = set_227_EmptyStateView_SecondaryCommand;
                    break;
                // Cortex.App.Theme.AdaptiveGrid
                case "Cortex.App.Theme.AdaptiveGrid.MinItemWidth":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.AdaptiveGrid");
                    xamlMember = new XamlMember(this, "MinItemWidth","Double");
                    xamlMember.Getter = get_228_AdaptiveGrid_MinItemWidth;
                    xamlMember.Setter = set_228_AdaptiveGrid_MinItemWidth;
                    break;
                case "Cortex.App.Theme.AdaptiveGrid.MaxColumns":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.AdaptiveGrid");
                    xamlMember = new XamlMember(this, "MaxColumns","Int32");
                    xamlMember.Getter = get_229_AdaptiveGrid_MaxColumns;
                    xamlMember.Setter = set_229_AdaptiveGrid_MaxColumns;
                    break;
                case "Cortex.App.Theme.AdaptiveGrid.Spacing":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.AdaptiveGrid");
                    xamlMember = new XamlMember(this, "Spacing","Double");
                    xamlMember.Getter = get_230_AdaptiveGrid_Spacing;
                    xamlMember.Setter = set_230_AdaptiveGrid_Spacing;
                    break;
                case "Cortex.App.Theme.AdaptiveGrid.Columns":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.AdaptiveGrid");
                    xamlMember = new XamlMember(this, "Columns","Int32");
                    xamlMember.Getter = get_231_AdaptiveGrid_Columns;
                    xamlMember.Setter = set_231_AdaptiveGrid_Columns;
                    break;
                // Cortex.App.Theme.DashedRule
                case "Cortex.App.Theme.DashedRule.Stroke":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.DashedRule");
                    xamlMember = new XamlMember(this, "Stroke","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_232_DashedRule_Stroke;
                    xamlMember.Setter = set_232_DashedRule_Stroke;
                    break;
                // Cortex.App.Pages.Home.HomeView
                case "Cortex.App.Pages.Home.HomeView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Home.HomeView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Home.HomeViewModel");
                    xamlMember.Getter = get_233_HomeView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Home.HomeView.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Home.HomeView");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.ShellRail");
                    xamlMember.Getter = get_234_HomeView_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.Tour.StudioTour
                case "Cortex.App.Shell.Tour.StudioTour.Target":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.Tour.StudioTour");
                    xamlMember = new XamlMember(this, "Target", "String");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_235_StudioTour_Target;
                    xamlMember.Setter = set_235_StudioTour_Target;
                    break;
                // Cortex.App.Theme.StudioTextureView
                case "Cortex.App.Theme.StudioTextureView.Texture":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.StudioTextureView");
                    xamlMember = new XamlMember(this, "Texture","Cortex.App.Shell.Studio.StudioTexture");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_236_StudioTextureView_Texture;
                    xamlMember.Setter = set_236_StudioTextureView_Texture;
                    break;
                // Cortex.App.Pages.Home.StudioHomeHero
                case "Cortex.App.Pages.Home.StudioHomeHero.Hero":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Home.StudioHomeHero");
                    xamlMember = new XamlMember(this, "Hero","Cortex.App.Pages.Home.StudioHeroViewModel");
                    xamlMember.Getter = get_237_StudioHomeHero_Hero;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.Tour.ModeTourAnchors
                case "Cortex.App.Shell.Tour.ModeTourAnchors.Target":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.Tour.ModeTourAnchors");
                    xamlMember = new XamlMember(this, "Target", "String");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_238_ModeTourAnchors_Target;
                    xamlMember.Setter = set_238_ModeTourAnchors_Target;
                    break;
                // Cortex.App.Pages.Notes.NoteDetailView
                case "Cortex.App.Pages.Notes.NoteDetailView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Notes.NoteDetailView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Notes.NoteDetailViewModel");
                    xamlMember.Getter = get_239_NoteDetailView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Notes.NoteHistoryView
                case "Cortex.App.Pages.Notes.NoteHistoryView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Notes.NoteHistoryView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Notes.NoteHistoryViewModel");
                    xamlMember.Getter = get_240_NoteHistoryView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Notes.NoteHistoryView.InTree":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Notes.NoteHistoryView");
                    xamlMember = new XamlMember(this, "InTree","Boolean");
                    xamlMember.Getter = get_241_NoteHistoryView_InTree;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Notes.NotetakeLiveView
                case "Cortex.App.Pages.Notes.NotetakeLiveView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Notes.NotetakeLiveView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Notes.NotetakeViewModel");
                    xamlMember.Getter = get_242_NotetakeLiveView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.AboutYou.AboutYouView
                case "Cortex.App.Pages.Personalize.AboutYou.AboutYouView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.AboutYou.AboutYouView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.AboutYou.AboutYouViewModel");
                    xamlMember.Getter = get_243_AboutYouView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.SettingsRow
                case "Cortex.App.Theme.SettingsRow.Trailing":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "Trailing","Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_244_SettingsRow_Trailing;
                    xamlMember.Setter = set_244_SettingsRow_Trailing;
                    break;
                case "Cortex.App.Theme.SettingsRow.Title":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "Title","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_245_SettingsRow_Title;
                    xamlMember.Setter = set_245_SettingsRow_Title;
                    break;
                case "Cortex.App.Theme.SettingsRow.Subtitle":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "Subtitle","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_246_SettingsRow_Subtitle;
                    xamlMember.Setter = set_246_SettingsRow_Subtitle;
                    break;
                case "Cortex.App.Theme.SettingsRow.TitleBrush":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "TitleBrush","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_247_SettingsRow_TitleBrush;
                    xamlMember.Setter = set_247_SettingsRow_TitleBrush;
                    break;
                case "Cortex.App.Theme.SettingsRow.Info":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "Info","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_248_SettingsRow_Info;
                    xamlMember.Setter = set_248_SettingsRow_Info;
                    break;
                case "Cortex.App.Theme.SettingsRow.SubtitleBrush":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "SubtitleBrush","Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_249_SettingsRow_SubtitleBrush;
                    xamlMember.Setter = set_249_SettingsRow_SubtitleBrush;
                    break;
                case "Cortex.App.Theme.SettingsRow.Footer":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsRow");
                    xamlMember = new XamlMember(this, "Footer","Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_250_SettingsRow_Footer;
                    xamlMember.Setter = set_250_SettingsRow_Footer;
                    break;
                // Cortex.App.Theme.SettingsPanel
                case "Cortex.App.Theme.SettingsPanel.Body":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsPanel");
                    xamlMember = new XamlMember(this, "Body","Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_251_SettingsPanel_Body;
                    xamlMember.Setter = set_251_SettingsPanel_Body;
                    break;
                case "Cortex.App.Theme.SettingsPanel.Caption":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsPanel");
                    xamlMember = new XamlMember(this, "Caption","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_252_SettingsPanel_Caption;
                    xamlMember.Setter = set_252_SettingsPanel_Caption;
                    break;
                case "Cortex.App.Theme.SettingsPanel.Header":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsPanel");
                    xamlMember = new XamlMember(this, "Header","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_253_SettingsPanel_Header;
                    xamlMember.Setter = set_253_SettingsPanel_Header;
                    break;
                // Cortex.App.Pages.Personalize.AboutYou.RolesView
                case "Cortex.App.Pages.Personalize.AboutYou.RolesView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.AboutYou.RolesView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.AboutYou.RolesViewModel");
                    xamlMember.Getter = get_254_RolesView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.InfoButton
                case "Cortex.App.Theme.InfoButton.Text":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.InfoButton");
                    xamlMember = new XamlMember(this, "Text","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_255_InfoButton_Text;
                    xamlMember.Setter = set_255_InfoButton_Text;
                    break;
                // Cortex.App.Pages.Personalize.About.AboutView
                case "Cortex.App.Pages.Personalize.About.AboutView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.About.AboutView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.About.AboutViewModel");
                    xamlMember.Getter = get_256_AboutView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Mcp.FluentExpander
                case "Cortex.App.Pages.Personalize.Mcp.FluentExpander.Body":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Mcp.FluentExpander");
                    xamlMember = new XamlMember(this, "Body","Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_257_FluentExpander_Body;
                    xamlMember.Setter = set_257_FluentExpander_Body;
                    break;
                case "Cortex.App.Pages.Personalize.Mcp.FluentExpander.Header":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Mcp.FluentExpander");
                    xamlMember = new XamlMember(this, "Header","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_258_FluentExpander_Header;
                    xamlMember.Setter = set_258_FluentExpander_Header;
                    break;
                // Cortex.App.Theme.RebrandPicker
                case "Cortex.App.Theme.RebrandPicker.ItemsSource":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandPicker");
                    xamlMember = new XamlMember(this, "ItemsSource","System.Collections.IEnumerable");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_259_RebrandPicker_ItemsSource;
                    xamlMember.Setter = set_259_RebrandPicker_ItemsSource;
                    break;
                case "Cortex.App.Theme.RebrandPicker.SelectedItem":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandPicker");
                    xamlMember = new XamlMember(this, "SelectedItem","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_260_RebrandPicker_SelectedItem;
                    xamlMember.Setter = set_260_RebrandPicker_SelectedItem;
                    break;
                case "Cortex.App.Theme.RebrandPicker.DisplayMemberPath":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandPicker");
                    xamlMember = new XamlMember(this, "DisplayMemberPath","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_261_RebrandPicker_DisplayMemberPath;
                    xamlMember.Setter = set_261_RebrandPicker_DisplayMemberPath;
                    break;
                case "Cortex.App.Theme.RebrandPicker.IsField":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandPicker");
                    xamlMember = new XamlMember(this, "IsField","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_262_RebrandPicker_IsField;
                    xamlMember.Setter = set_262_RebrandPicker_IsField;
                    break;
                // Cortex.App.Pages.Personalize.AITools.AIToolsView
                case "Cortex.App.Pages.Personalize.AITools.AIToolsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.AITools.AIToolsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.AITools.AIToolsViewModel");
                    xamlMember.Getter = get_263_AIToolsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.AITools.AIToolsView.InTree":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.AITools.AIToolsView");
                    xamlMember = new XamlMember(this, "InTree","Boolean");
                    xamlMember.Getter = get_264_AIToolsView_InTree;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.SettingsSegmentedControl
                case "Cortex.App.Theme.SettingsSegmentedControl.ItemsSource":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsSegmentedControl");
                    xamlMember = new XamlMember(this, "ItemsSource","System.Collections.IEnumerable");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_265_SettingsSegmentedControl_ItemsSource;
                    xamlMember.Setter = set_265_SettingsSegmentedControl_ItemsSource;
                    break;
                case "Cortex.App.Theme.SettingsSegmentedControl.SelectedItem":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsSegmentedControl");
                    xamlMember = new XamlMember(this, "SelectedItem","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_266_SettingsSegmentedControl_SelectedItem;
                    xamlMember.Setter = set_266_SettingsSegmentedControl_SelectedItem;
                    break;
                case "Cortex.App.Theme.SettingsSegmentedControl.DisplayMemberPath":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsSegmentedControl");
                    xamlMember = new XamlMember(this, "DisplayMemberPath","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_267_SettingsSegmentedControl_DisplayMemberPath;
                    xamlMember.Setter = set_267_SettingsSegmentedControl_DisplayMemberPath;
                    break;
                // Cortex.App.Theme.LeadingColumn
                case "Cortex.App.Theme.LeadingColumn.ColumnWidth":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.LeadingColumn");
                    xamlMember = new XamlMember(this, "ColumnWidth","Double");
                    xamlMember.Getter = get_268_LeadingColumn_ColumnWidth;
                    xamlMember.Setter = set_268_LeadingColumn_ColumnWidth;
                    break;
                // Cortex.App.Pages.Personalize.Apps.AppActionsView
                case "Cortex.App.Pages.Personalize.Apps.AppActionsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Apps.AppActionsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Apps.AppActionsViewModel");
                    xamlMember.Getter = get_269_AppActionsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Apps.ConnectAppTemplates
                case "Cortex.App.Pages.Personalize.Apps.ConnectAppTemplates.Vault":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Apps.ConnectAppTemplates");
                    xamlMember = new XamlMember(this, "Vault","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_270_ConnectAppTemplates_Vault;
                    xamlMember.Setter = set_270_ConnectAppTemplates_Vault;
                    break;
                case "Cortex.App.Pages.Personalize.Apps.ConnectAppTemplates.Server":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Apps.ConnectAppTemplates");
                    xamlMember = new XamlMember(this, "Server","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_271_ConnectAppTemplates_Server;
                    xamlMember.Setter = set_271_ConnectAppTemplates_Server;
                    break;
                // Cortex.App.Pages.Personalize.Apps.ConnectAppView
                case "Cortex.App.Pages.Personalize.Apps.ConnectAppView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Apps.ConnectAppView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Apps.ConnectAppViewModel");
                    xamlMember.Getter = get_272_ConnectAppView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Connectors.ConnectorPrompts
                case "Cortex.App.Pages.Personalize.Connectors.ConnectorPrompts.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Connectors.ConnectorPrompts");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Connectors.ConnectorsViewModel");
                    xamlMember.Getter = get_273_ConnectorPrompts_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Connectors.ConnectorsView
                case "Cortex.App.Pages.Personalize.Connectors.ConnectorsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Connectors.ConnectorsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Connectors.ConnectorsViewModel");
                    xamlMember.Getter = get_274_ConnectorsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Microsoft.UI.Xaml.Controls.ProgressBar
                case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "IsIndeterminate","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_275_ProgressBar_IsIndeterminate;
                    xamlMember.Setter = set_275_ProgressBar_IsIndeterminate;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "ShowError","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_276_ProgressBar_ShowError;
                    xamlMember.Setter = set_276_ProgressBar_ShowError;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "ShowPaused","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_277_ProgressBar_ShowPaused;
                    xamlMember.Setter = set_277_ProgressBar_ShowPaused;
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                    xamlMember.Getter = get_278_ProgressBar_TemplateSettings;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.CortexComputer.CortexComputerView
                case "Cortex.App.Pages.Personalize.CortexComputer.CortexComputerView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.CortexComputer.CortexComputerView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.CortexComputer.CortexComputerViewModel");
                    xamlMember.Getter = get_279_CortexComputerView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.DoNotCall.DoNotCallView
                case "Cortex.App.Pages.Personalize.DoNotCall.DoNotCallView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.DoNotCall.DoNotCallView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.DoNotCall.DoNotCallViewModel");
                    xamlMember.Getter = get_280_DoNotCallView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.DoNotCall.DoNotCallView.StudioActions":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.DoNotCall.DoNotCallView");
                    xamlMember = new XamlMember(this, "StudioActions","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_281_DoNotCallView_StudioActions;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Index.PersonalizeIndexView
                case "Cortex.App.Pages.Personalize.Index.PersonalizeIndexView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Index.PersonalizeIndexView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Index.PersonalizeIndexViewModel");
                    xamlMember.Getter = get_282_PersonalizeIndexView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Keyterms.KeytermsView
                case "Cortex.App.Pages.Personalize.Keyterms.KeytermsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Keyterms.KeytermsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Keyterms.KeytermsViewModel");
                    xamlMember.Getter = get_283_KeytermsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.ThemePreview
                case "Cortex.App.Theme.ThemePreview.Theme":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.ThemePreview");
                    xamlMember = new XamlMember(this, "Theme","Cortex.Core.Appearance.AppTheme");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_284_ThemePreview_Theme;
                    xamlMember.Setter = set_284_ThemePreview_Theme;
                    break;
                // Cortex.App.Pages.Personalize.Leaves.AccountLeaf
                case "Cortex.App.Pages.Personalize.Leaves.AccountLeaf.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AccountLeaf");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Pages.Personalize.Tree.PersonalizeLeafPageViewModel");
                    xamlMember.Getter = get_285_AccountLeaf_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.AccountLeaf.Index":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AccountLeaf");
                    xamlMember = new XamlMember(this, "Index","Cortex.App.Pages.Personalize.Index.PersonalizeIndexViewModel");
                    xamlMember.Getter = get_286_AccountLeaf_Index;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.AccountLeaf.Settings":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AccountLeaf");
                    xamlMember = new XamlMember(this, "Settings","Cortex.App.Pages.Personalize.SettingsIndexViewModel");
                    xamlMember.Getter = get_287_AccountLeaf_Settings;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.AccountLeaf.About":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AccountLeaf");
                    xamlMember = new XamlMember(this, "About","Cortex.App.Pages.Personalize.About.AboutViewModel");
                    xamlMember.Getter = get_288_AccountLeaf_About;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Leaves.AppsLeaf
                case "Cortex.App.Pages.Personalize.Leaves.AppsLeaf.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AppsLeaf");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Pages.Personalize.Tree.PersonalizeLeafPageViewModel");
                    xamlMember.Getter = get_289_AppsLeaf_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.AppsLeaf.Apps":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AppsLeaf");
                    xamlMember = new XamlMember(this, "Apps","Cortex.App.Pages.Personalize.Apps.AppsViewModel");
                    xamlMember.Getter = get_290_AppsLeaf_Apps;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Leaves.AudioDevicesPanel
                case "Cortex.App.Pages.Personalize.Leaves.AudioDevicesPanel.Devices":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.AudioDevicesPanel");
                    xamlMember = new XamlMember(this, "Devices","Cortex.App.Shared.Audio.AudioDevicesViewModel");
                    xamlMember.Getter = get_291_AudioDevicesPanel_Devices;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf
                case "Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Pages.Personalize.Tree.PersonalizeLeafPageViewModel");
                    xamlMember.Getter = get_292_DeveloperLeaf_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf.Tools":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf");
                    xamlMember = new XamlMember(this, "Tools","Cortex.App.Pages.Personalize.AITools.AIToolsViewModel");
                    xamlMember.Getter = get_293_DeveloperLeaf_Tools;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf.Files":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf");
                    xamlMember = new XamlMember(this, "Files","Cortex.App.Settings.SpeechServerSetupViewModel");
                    xamlMember.Getter = get_294_DeveloperLeaf_Files;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.PersonalizeTreeBadge
                case "Cortex.App.Theme.PersonalizeTreeBadge.Glyph":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.PersonalizeTreeBadge");
                    xamlMember = new XamlMember(this, "Glyph","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_295_PersonalizeTreeBadge_Glyph;
                    xamlMember.Setter = set_295_PersonalizeTreeBadge_Glyph;
                    break;
                case "Cortex.App.Theme.PersonalizeTreeBadge.Crop":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.PersonalizeTreeBadge");
                    xamlMember = new XamlMember(this, "Crop","Cortex.App.Pages.Personalize.Tree.TextureCrop");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_296_PersonalizeTreeBadge_Crop;
                    xamlMember.Setter = set_296_PersonalizeTreeBadge_Crop;
                    break;
                // Cortex.App.Theme.StudioBreadcrumb
                case "Cortex.App.Theme.StudioBreadcrumb.Actions":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.StudioBreadcrumb");
                    xamlMember = new XamlMember(this, "Actions","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_297_StudioBreadcrumb_Actions;
                    xamlMember.Setter = set_297_StudioBreadcrumb_Actions;
                    break;
                // Cortex.App.Pages.Personalize.Leaves.LeafPageView
                case "Cortex.App.Pages.Personalize.Leaves.LeafPageView.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.LeafPageView");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Pages.Personalize.Tree.PersonalizeLeafPageViewModel");
                    xamlMember.Getter = get_298_LeafPageView_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Leaves.NextStepRow
                case "Cortex.App.Pages.Personalize.Leaves.NextStepRow.Step":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.NextStepRow");
                    xamlMember = new XamlMember(this, "Step","Cortex.App.Pages.Personalize.NextStep.PersonalizeNextStepViewModel");
                    xamlMember.Getter = get_299_NextStepRow_Step;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.AmbientCard
                case "Cortex.App.Theme.AmbientCard.Radius":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.AmbientCard");
                    xamlMember = new XamlMember(this, "Radius","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_300_AmbientCard_Radius;
                    xamlMember.Setter = set_300_AmbientCard_Radius;
                    break;
                // Cortex.App.Theme.RebrandAccentedSymbol
                case "Cortex.App.Theme.RebrandAccentedSymbol.Glyph":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandAccentedSymbol");
                    xamlMember = new XamlMember(this, "Glyph","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_301_RebrandAccentedSymbol_Glyph;
                    xamlMember.Setter = set_301_RebrandAccentedSymbol_Glyph;
                    break;
                case "Cortex.App.Theme.RebrandAccentedSymbol.Accent":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.RebrandAccentedSymbol");
                    xamlMember = new XamlMember(this, "Accent","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_302_RebrandAccentedSymbol_Accent;
                    xamlMember.Setter = set_302_RebrandAccentedSymbol_Accent;
                    break;
                // Cortex.App.Pages.Personalize.Leaves.PersonalizeTreeView
                case "Cortex.App.Pages.Personalize.Leaves.PersonalizeTreeView.Tree":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.PersonalizeTreeView");
                    xamlMember = new XamlMember(this, "Tree","Cortex.App.Pages.Personalize.Tree.PersonalizeTreeViewModel");
                    xamlMember.Getter = get_303_PersonalizeTreeView_Tree;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Leaves.VoiceAvatar
                case "Cortex.App.Pages.Personalize.Leaves.VoiceAvatar.ArtFile":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.VoiceAvatar");
                    xamlMember = new XamlMember(this, "ArtFile","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_304_VoiceAvatar_ArtFile;
                    xamlMember.Setter = set_304_VoiceAvatar_ArtFile;
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.VoiceAvatar.Initial":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.VoiceAvatar");
                    xamlMember = new XamlMember(this, "Initial","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_305_VoiceAvatar_Initial;
                    xamlMember.Setter = set_305_VoiceAvatar_Initial;
                    break;
                // Cortex.App.Pages.Personalize.VoiceStyle.SpokenLanguagesSection
                case "Cortex.App.Pages.Personalize.VoiceStyle.SpokenLanguagesSection.Languages":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.VoiceStyle.SpokenLanguagesSection");
                    xamlMember = new XamlMember(this, "Languages","Cortex.App.Pages.Personalize.VoiceStyle.SpokenLanguagesViewModel");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_306_SpokenLanguagesSection_Languages;
                    xamlMember.Setter = set_306_SpokenLanguagesSection_Languages;
                    break;
                // Cortex.App.Theme.SettingsStepSlider
                case "Cortex.App.Theme.SettingsStepSlider.Title":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsStepSlider");
                    xamlMember = new XamlMember(this, "Title","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_307_SettingsStepSlider_Title;
                    xamlMember.Setter = set_307_SettingsStepSlider_Title;
                    break;
                case "Cortex.App.Theme.SettingsStepSlider.ItemsSource":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsStepSlider");
                    xamlMember = new XamlMember(this, "ItemsSource","System.Collections.IEnumerable");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_308_SettingsStepSlider_ItemsSource;
                    xamlMember.Setter = set_308_SettingsStepSlider_ItemsSource;
                    break;
                case "Cortex.App.Theme.SettingsStepSlider.SelectedItem":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsStepSlider");
                    xamlMember = new XamlMember(this, "SelectedItem","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_309_SettingsStepSlider_SelectedItem;
                    xamlMember.Setter = set_309_SettingsStepSlider_SelectedItem;
                    break;
                case "Cortex.App.Theme.SettingsStepSlider.LowLabel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsStepSlider");
                    xamlMember = new XamlMember(this, "LowLabel","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_310_SettingsStepSlider_LowLabel;
                    xamlMember.Setter = set_310_SettingsStepSlider_LowLabel;
                    break;
                case "Cortex.App.Theme.SettingsStepSlider.HighLabel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.SettingsStepSlider");
                    xamlMember = new XamlMember(this, "HighLabel","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_311_SettingsStepSlider_HighLabel;
                    xamlMember.Setter = set_311_SettingsStepSlider_HighLabel;
                    break;
                // Cortex.App.Pages.Personalize.Leaves.VoiceLeaf
                case "Cortex.App.Pages.Personalize.Leaves.VoiceLeaf.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.VoiceLeaf");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Pages.Personalize.Tree.PersonalizeLeafPageViewModel");
                    xamlMember.Getter = get_312_VoiceLeaf_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.VoiceLeaf.Voice":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.VoiceLeaf");
                    xamlMember = new XamlMember(this, "Voice","Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleViewModel");
                    xamlMember.Getter = get_313_VoiceLeaf_Voice;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.VoiceLeaf.Tools":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.VoiceLeaf");
                    xamlMember = new XamlMember(this, "Tools","Cortex.App.Pages.Personalize.AITools.AIToolsViewModel");
                    xamlMember.Getter = get_314_VoiceLeaf_Tools;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.PersonalizeRingAvatar
                case "Cortex.App.Theme.PersonalizeRingAvatar.Diameter":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.PersonalizeRingAvatar");
                    xamlMember = new XamlMember(this, "Diameter","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_315_PersonalizeRingAvatar_Diameter;
                    xamlMember.Setter = set_315_PersonalizeRingAvatar_Diameter;
                    break;
                case "Cortex.App.Theme.PersonalizeRingAvatar.Progress":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.PersonalizeRingAvatar");
                    xamlMember = new XamlMember(this, "Progress","Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_316_PersonalizeRingAvatar_Progress;
                    xamlMember.Setter = set_316_PersonalizeRingAvatar_Progress;
                    break;
                case "Cortex.App.Theme.PersonalizeRingAvatar.Initials":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.PersonalizeRingAvatar");
                    xamlMember = new XamlMember(this, "Initials","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_317_PersonalizeRingAvatar_Initials;
                    xamlMember.Setter = set_317_PersonalizeRingAvatar_Initials;
                    break;
                case "Cortex.App.Theme.PersonalizeRingAvatar.PhotoUrl":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.PersonalizeRingAvatar");
                    xamlMember = new XamlMember(this, "PhotoUrl","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_318_PersonalizeRingAvatar_PhotoUrl;
                    xamlMember.Setter = set_318_PersonalizeRingAvatar_PhotoUrl;
                    break;
                // Cortex.App.Pages.Personalize.Leaves.YouLeaf
                case "Cortex.App.Pages.Personalize.Leaves.YouLeaf.Page":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.YouLeaf");
                    xamlMember = new XamlMember(this, "Page","Cortex.App.Pages.Personalize.Tree.PersonalizeLeafPageViewModel");
                    xamlMember.Getter = get_319_YouLeaf_Page;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.YouLeaf.Account":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.YouLeaf");
                    xamlMember = new XamlMember(this, "Account","Cortex.App.Pages.Personalize.Tree.PersonalizeTreeAccountRow");
                    xamlMember.Getter = get_320_YouLeaf_Account;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.YouLeaf.Preferences":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.YouLeaf");
                    xamlMember = new XamlMember(this, "Preferences","Cortex.App.Pages.Personalize.Preferences.PreferencesViewModel");
                    xamlMember.Getter = get_321_YouLeaf_Preferences;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.Leaves.YouLeaf.Notifications":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Leaves.YouLeaf");
                    xamlMember = new XamlMember(this, "Notifications","Cortex.App.Pages.Personalize.Notifications.NotificationsViewModel");
                    xamlMember.Getter = get_322_YouLeaf_Notifications;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Mcp.WpfExpander
                case "Cortex.App.Pages.Personalize.Mcp.WpfExpander.Body":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Mcp.WpfExpander");
                    xamlMember = new XamlMember(this, "Body","Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_323_WpfExpander_Body;
                    xamlMember.Setter = set_323_WpfExpander_Body;
                    break;
                case "Cortex.App.Pages.Personalize.Mcp.WpfExpander.Header":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Mcp.WpfExpander");
                    xamlMember = new XamlMember(this, "Header","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_324_WpfExpander_Header;
                    xamlMember.Setter = set_324_WpfExpander_Header;
                    break;
                case "Cortex.App.Pages.Personalize.Mcp.WpfExpander.IsExpanded":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Mcp.WpfExpander");
                    xamlMember = new XamlMember(this, "IsExpanded","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_325_WpfExpander_IsExpanded;
                    xamlMember.Setter = set_325_WpfExpander_IsExpanded;
                    break;
                // Cortex.App.Pages.Personalize.Mcp.McpConnectionsView
                case "Cortex.App.Pages.Personalize.Mcp.McpConnectionsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Mcp.McpConnectionsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Mcp.McpConnectionsViewModel");
                    xamlMember.Getter = get_326_McpConnectionsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Notifications.NotificationsView
                case "Cortex.App.Pages.Personalize.Notifications.NotificationsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Notifications.NotificationsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Notifications.NotificationsViewModel");
                    xamlMember.Getter = get_327_NotificationsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Notifications.SmsView
                case "Cortex.App.Pages.Personalize.Notifications.SmsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Notifications.SmsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Notifications.SmsViewModel");
                    xamlMember.Getter = get_328_SmsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.PersonalizeView
                case "Cortex.App.Pages.Personalize.PersonalizeView.Hub":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeView");
                    xamlMember = new XamlMember(this, "Hub","Cortex.App.Pages.Personalize.PersonalizeHubViewModel");
                    xamlMember.Getter = get_329_PersonalizeView_Hub;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Personalize.PersonalizeView.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeView");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.ShellRail");
                    xamlMember.Getter = get_330_PersonalizeView_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Preferences.PreferencesView
                case "Cortex.App.Pages.Personalize.Preferences.PreferencesView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Preferences.PreferencesView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Preferences.PreferencesViewModel");
                    xamlMember.Getter = get_331_PreferencesView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Privacy.PrivacyView
                case "Cortex.App.Pages.Personalize.Privacy.PrivacyView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Privacy.PrivacyView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Privacy.PrivacyViewModel");
                    xamlMember.Getter = get_332_PrivacyView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Routines.RoutinesView
                case "Cortex.App.Pages.Personalize.Routines.RoutinesView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Routines.RoutinesView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Routines.RoutinesViewModel");
                    xamlMember.Getter = get_333_RoutinesView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.Server.ServerView
                case "Cortex.App.Pages.Personalize.Server.ServerView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.Server.ServerView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.Server.ServerViewModel");
                    xamlMember.Getter = get_334_ServerView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.SettingsIndexView
                case "Cortex.App.Pages.Personalize.SettingsIndexView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.SettingsIndexView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.SettingsIndexViewModel");
                    xamlMember.Getter = get_335_SettingsIndexView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleView
                case "Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleViewModel");
                    xamlMember.Getter = get_336_VoiceStyleView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Recent.CallCard
                case "Cortex.App.Pages.Recent.CallCard.Call":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.CallCard");
                    xamlMember = new XamlMember(this, "Call","Cortex.App.Pages.Home.CallRow");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_337_CallCard_Call;
                    xamlMember.Setter = set_337_CallCard_Call;
                    break;
                // Cortex.App.Pages.Recent.AllCallsView
                case "Cortex.App.Pages.Recent.AllCallsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.AllCallsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Recent.AllCallsViewModel");
                    xamlMember.Getter = get_338_AllCallsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Recent.AllCallsView.StudioActions":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.AllCallsView");
                    xamlMember = new XamlMember(this, "StudioActions","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_339_AllCallsView_StudioActions;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Recent.CallDetailView
                case "Cortex.App.Pages.Recent.CallDetailView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.CallDetailView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Recent.CallDetailViewModel");
                    xamlMember.Getter = get_340_CallDetailView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Recent.CallDetailView.StudioActions":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.CallDetailView");
                    xamlMember = new XamlMember(this, "StudioActions","Microsoft.UI.Xaml.FrameworkElement");
                    xamlMember.Getter = get_341_CallDetailView_StudioActions;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Recent.MarkdownView
                case "Cortex.App.Pages.Recent.MarkdownView.Markdown":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.MarkdownView");
                    xamlMember = new XamlMember(this, "Markdown","String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_342_MarkdownView_Markdown;
                    xamlMember.Setter = set_342_MarkdownView_Markdown;
                    break;
                // Cortex.App.Pages.Recent.JobDetailView
                case "Cortex.App.Pages.Recent.JobDetailView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.JobDetailView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Recent.JobDetailViewModel");
                    xamlMember.Getter = get_343_JobDetailView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Recent.RecentCard
                case "Cortex.App.Pages.Recent.RecentCard.Row":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentCard");
                    xamlMember = new XamlMember(this, "Row","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_344_RecentCard_Row;
                    xamlMember.Setter = set_344_RecentCard_Row;
                    break;
                // Cortex.App.Pages.Recent.RecentFeedTemplates
                case "Cortex.App.Pages.Recent.RecentFeedTemplates.Header":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentFeedTemplates");
                    xamlMember = new XamlMember(this, "Header","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_345_RecentFeedTemplates_Header;
                    xamlMember.Setter = set_345_RecentFeedTemplates_Header;
                    break;
                case "Cortex.App.Pages.Recent.RecentFeedTemplates.Footer":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentFeedTemplates");
                    xamlMember = new XamlMember(this, "Footer","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_346_RecentFeedTemplates_Footer;
                    xamlMember.Setter = set_346_RecentFeedTemplates_Footer;
                    break;
                case "Cortex.App.Pages.Recent.RecentFeedTemplates.Row":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentFeedTemplates");
                    xamlMember = new XamlMember(this, "Row","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_347_RecentFeedTemplates_Row;
                    xamlMember.Setter = set_347_RecentFeedTemplates_Row;
                    break;
                case "Cortex.App.Pages.Recent.RecentFeedTemplates.Approval":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentFeedTemplates");
                    xamlMember = new XamlMember(this, "Approval","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_348_RecentFeedTemplates_Approval;
                    xamlMember.Setter = set_348_RecentFeedTemplates_Approval;
                    break;
                case "Cortex.App.Pages.Recent.RecentFeedTemplates.StudioHeader":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentFeedTemplates");
                    xamlMember = new XamlMember(this, "StudioHeader","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_349_RecentFeedTemplates_StudioHeader;
                    xamlMember.Setter = set_349_RecentFeedTemplates_StudioHeader;
                    break;
                case "Cortex.App.Pages.Recent.RecentFeedTemplates.StudioRow":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentFeedTemplates");
                    xamlMember = new XamlMember(this, "StudioRow","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_350_RecentFeedTemplates_StudioRow;
                    xamlMember.Setter = set_350_RecentFeedTemplates_StudioRow;
                    break;
                // Cortex.App.Pages.Recent.RecentView
                case "Cortex.App.Pages.Recent.RecentView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Recent.RecentViewModel");
                    xamlMember.Getter = get_351_RecentView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Recent.RecentView.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Recent.RecentView");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.ShellRail");
                    xamlMember.Getter = get_352_RecentView_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Pages.Search.SearchSectionTemplates
                case "Cortex.App.Pages.Search.SearchSectionTemplates.Settings":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Search.SearchSectionTemplates");
                    xamlMember = new XamlMember(this, "Settings","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_353_SearchSectionTemplates_Settings;
                    xamlMember.Setter = set_353_SearchSectionTemplates_Settings;
                    break;
                case "Cortex.App.Pages.Search.SearchSectionTemplates.Calls":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Search.SearchSectionTemplates");
                    xamlMember = new XamlMember(this, "Calls","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_354_SearchSectionTemplates_Calls;
                    xamlMember.Setter = set_354_SearchSectionTemplates_Calls;
                    break;
                case "Cortex.App.Pages.Search.SearchSectionTemplates.Conversations":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Search.SearchSectionTemplates");
                    xamlMember = new XamlMember(this, "Conversations","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_355_SearchSectionTemplates_Conversations;
                    xamlMember.Setter = set_355_SearchSectionTemplates_Conversations;
                    break;
                case "Cortex.App.Pages.Search.SearchSectionTemplates.Cards":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Search.SearchSectionTemplates");
                    xamlMember = new XamlMember(this, "Cards","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_356_SearchSectionTemplates_Cards;
                    xamlMember.Setter = set_356_SearchSectionTemplates_Cards;
                    break;
                // Cortex.App.Pages.Search.SearchView
                case "Cortex.App.Pages.Search.SearchView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Search.SearchView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Pages.Search.GlobalSearchViewModel");
                    xamlMember.Getter = get_357_SearchView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Pages.Search.SearchView.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Pages.Search.SearchView");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.ShellRail");
                    xamlMember.Getter = get_358_SearchView_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.RunHistory.RunHistoryView
                case "Cortex.App.RunHistory.RunHistoryView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.RunHistory.RunHistoryView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.RunHistory.RunHistoryViewModel");
                    xamlMember.Getter = get_359_RunHistoryView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Settings.OfflineSettingsView
                case "Cortex.App.Settings.OfflineSettingsView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Settings.OfflineSettingsView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Settings.OfflineSettingsViewModel");
                    xamlMember.Getter = get_360_OfflineSettingsView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Settings.OfflineSettingsView.InTree":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Settings.OfflineSettingsView");
                    xamlMember = new XamlMember(this, "InTree","Boolean");
                    xamlMember.Getter = get_361_OfflineSettingsView_InTree;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.AccountBubble
                case "Cortex.App.Shell.AccountBubble.Shell":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.AccountBubble");
                    xamlMember = new XamlMember(this, "Shell","Cortex.App.ViewModels.ShellViewModel");
                    xamlMember.Getter = get_362_AccountBubble_Shell;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.AccountBubble.ContentHeight":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.AccountBubble");
                    xamlMember = new XamlMember(this, "ContentHeight","Double");
                    xamlMember.Getter = get_363_AccountBubble_ContentHeight;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.DesktopControlPage
                case "Cortex.App.Shell.DesktopControlPage.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.DesktopControlPage");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Settings.DesktopControlSettingsViewModel");
                    xamlMember.Getter = get_364_DesktopControlPage_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.DesktopControlPage.InTree":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.DesktopControlPage");
                    xamlMember = new XamlMember(this, "InTree","Boolean");
                    xamlMember.Getter = get_365_DesktopControlPage_InTree;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.DetailPage
                case "Cortex.App.Shell.DetailPage.Shell":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.DetailPage");
                    xamlMember = new XamlMember(this, "Shell","Cortex.App.ViewModels.ShellViewModel");
                    xamlMember.Getter = get_366_DetailPage_Shell;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.DetailPage.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.DetailPage");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.ShellRail");
                    xamlMember.Getter = get_367_DetailPage_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.DictationSettingsPage
                case "Cortex.App.Shell.DictationSettingsPage.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.DictationSettingsPage");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Settings.DictationSettingsViewModel");
                    xamlMember.Getter = get_368_DictationSettingsPage_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.OfflineBanner
                case "Cortex.App.Shell.OfflineBanner.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.OfflineBanner");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Settings.OfflineBannerViewModel");
                    xamlMember.Getter = get_369_OfflineBanner_ViewModel;
                    xamlMember.Setter = set_369_OfflineBanner_ViewModel;
                    break;
                // Cortex.App.Shell.PastRunsPage
                case "Cortex.App.Shell.PastRunsPage.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.PastRunsPage");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.ShellRail");
                    xamlMember.Getter = get_370_PastRunsPage_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.Sidebar
                case "Cortex.App.Shell.Sidebar.Shell":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.Sidebar");
                    xamlMember = new XamlMember(this, "Shell","Cortex.App.ViewModels.ShellViewModel");
                    xamlMember.Getter = get_371_Sidebar_Shell;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.Sidebar.DisplaysCollapsed":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.Sidebar");
                    xamlMember = new XamlMember(this, "DisplaysCollapsed","Boolean");
                    xamlMember.Getter = get_372_Sidebar_DisplaysCollapsed;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.Sidebar.RailProgress":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.Sidebar");
                    xamlMember = new XamlMember(this, "RailProgress","Double");
                    xamlMember.Getter = get_373_Sidebar_RailProgress;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.UpdateBanner
                case "Cortex.App.Shell.UpdateBanner.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.UpdateBanner");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.Shell.UpdateBannerViewModel");
                    xamlMember.Getter = get_374_UpdateBanner_ViewModel;
                    xamlMember.Setter = set_374_UpdateBanner_ViewModel;
                    break;
                // Cortex.App.Shell.ShellView
                case "Cortex.App.Shell.ShellView.Shell":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.ShellView");
                    xamlMember = new XamlMember(this, "Shell","Cortex.App.ViewModels.ShellViewModel");
                    xamlMember.Getter = get_375_ShellView_Shell;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.SignInView
                case "Cortex.App.Shell.SignInView.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.SignInView");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.ViewModels.SignInViewModel");
                    xamlMember.Getter = get_376_SignInView_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.StudioRail
                case "Cortex.App.Shell.StudioRail.Shell":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.StudioRail");
                    xamlMember = new XamlMember(this, "Shell","Cortex.App.ViewModels.ShellViewModel");
                    xamlMember.Getter = get_377_StudioRail_Shell;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.StudioRail.Rail":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.StudioRail");
                    xamlMember = new XamlMember(this, "Rail","Cortex.App.Shell.Studio.StudioRailViewModel");
                    xamlMember.Getter = get_378_StudioRail_Rail;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.StudioRail.AccountRowGlyph":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.StudioRail");
                    xamlMember = new XamlMember(this, "AccountRowGlyph","String");
                    xamlMember.Getter = get_379_StudioRail_AccountRowGlyph;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.Shell.StudioRail.RailWidth":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.StudioRail");
                    xamlMember = new XamlMember(this, "RailWidth","Double");
                    xamlMember.Getter = get_380_StudioRail_RailWidth;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Shell.StudioTopBar
                case "Cortex.App.Shell.StudioTopBar.Bar":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Shell.StudioTopBar");
                    xamlMember = new XamlMember(this, "Bar","Cortex.App.Shell.Studio.StudioTopBarViewModel");
                    xamlMember.Getter = get_381_StudioTopBar_Bar;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.TaskSheet.TaskSheetWindow
                case "Cortex.App.TaskSheet.TaskSheetWindow.ViewModel":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.TaskSheet.TaskSheetWindow");
                    xamlMember = new XamlMember(this, "ViewModel","Cortex.App.TaskSheet.TaskSheetViewModel");
                    xamlMember.Getter = get_382_TaskSheetWindow_ViewModel;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Cortex.App.TaskSheet.TaskSheetWindow.ContentHeight":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.TaskSheet.TaskSheetWindow");
                    xamlMember = new XamlMember(this, "ContentHeight","Double");
                    xamlMember.Getter = get_383_TaskSheetWindow_ContentHeight;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.FadeLayer
                case "Cortex.App.Theme.FadeLayer.Part":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.FadeLayer");
                    xamlMember = new XamlMember(this, "Part", "Cortex.App.Theme.FadePart");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_384_FadeLayer_Part;
                    xamlMember.Setter = set_384_FadeLayer_Part;
                    break;
                case "Cortex.App.Theme.FadeLayer.Opacity":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.FadeLayer");
                    xamlMember = new XamlMember(this, "Opacity", "Double");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_385_FadeLayer_Opacity;
                    xamlMember.Setter = set_385_FadeLayer_Opacity;
                    break;
                // Cortex.App.Theme.Spin
                case "Cortex.App.Theme.Spin.Forever":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.Spin");
                    xamlMember = new XamlMember(this, "Forever", "Boolean");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_386_Spin_Forever;
                    xamlMember.Setter = set_386_Spin_Forever;
                    break;
                // Windows.UI.Color
                case "Windows.UI.Color.A":
                    userType = (XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new XamlMember(this, "A", "Byte");
                    xamlMember.Getter = get_387_Color_A;
                    xamlMember.Setter = set_387_Color_A;
                    break;
                case "Windows.UI.Color.R":
                    userType = (XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new XamlMember(this, "R", "Byte");
                    xamlMember.Getter = get_388_Color_R;
                    xamlMember.Setter = set_388_Color_R;
                    break;
                case "Windows.UI.Color.G":
                    userType = (XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new XamlMember(this, "G", "Byte");
                    xamlMember.Getter = get_389_Color_G;
                    xamlMember.Setter = set_389_Color_G;
                    break;
                case "Windows.UI.Color.B":
                    userType = (XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new XamlMember(this, "B", "Byte");
                    xamlMember.Getter = get_390_Color_B;
                    xamlMember.Setter = set_390_Color_B;
                    break;
                // Microsoft.UI.Xaml.CornerRadius
                case "Microsoft.UI.Xaml.CornerRadius.TopLeft":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                    xamlMember = new XamlMember(this, "TopLeft", "Double");
                    xamlMember.Getter = get_391_CornerRadius_TopLeft;
                    xamlMember.Setter = set_391_CornerRadius_TopLeft;
                    break;
                case "Microsoft.UI.Xaml.CornerRadius.TopRight":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                    xamlMember = new XamlMember(this, "TopRight", "Double");
                    xamlMember.Getter = get_392_CornerRadius_TopRight;
                    xamlMember.Setter = set_392_CornerRadius_TopRight;
                    break;
                case "Microsoft.UI.Xaml.CornerRadius.BottomRight":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                    xamlMember = new XamlMember(this, "BottomRight", "Double");
                    xamlMember.Getter = get_393_CornerRadius_BottomRight;
                    xamlMember.Setter = set_393_CornerRadius_BottomRight;
                    break;
                case "Microsoft.UI.Xaml.CornerRadius.BottomLeft":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                    xamlMember = new XamlMember(this, "BottomLeft", "Double");
                    xamlMember.Getter = get_394_CornerRadius_BottomLeft;
                    xamlMember.Setter = set_394_CornerRadius_BottomLeft;
                    break;
                // Microsoft.UI.Xaml.Thickness
                case "Microsoft.UI.Xaml.Thickness.Left":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                    xamlMember = new XamlMember(this, "Left", "Double");
                    xamlMember.Getter = get_395_Thickness_Left;
                    xamlMember.Setter = set_395_Thickness_Left;
                    break;
                case "Microsoft.UI.Xaml.Thickness.Top":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                    xamlMember = new XamlMember(this, "Top", "Double");
                    xamlMember.Getter = get_396_Thickness_Top;
                    xamlMember.Setter = set_396_Thickness_Top;
                    break;
                case "Microsoft.UI.Xaml.Thickness.Right":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                    xamlMember = new XamlMember(this, "Right", "Double");
                    xamlMember.Getter = get_397_Thickness_Right;
                    xamlMember.Setter = set_397_Thickness_Right;
                    break;
                case "Microsoft.UI.Xaml.Thickness.Bottom":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                    xamlMember = new XamlMember(this, "Bottom", "Double");
                    xamlMember.Getter = get_398_Thickness_Bottom;
                    xamlMember.Setter = set_398_Thickness_Bottom;
                    break;
                // Microsoft.UI.Xaml.GridLength
                case "Microsoft.UI.Xaml.GridLength.Value":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                    xamlMember = new XamlMember(this, "Value", "Double");
                    xamlMember.Getter = get_399_GridLength_Value;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.GridLength.GridUnitType":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                    xamlMember = new XamlMember(this, "GridUnitType", "Microsoft.UI.Xaml.GridUnitType");
                    xamlMember.Getter = get_400_GridLength_GridUnitType;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.GridLength.IsAbsolute":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                    xamlMember = new XamlMember(this, "IsAbsolute", "Boolean");
                    xamlMember.Getter = get_401_GridLength_IsAbsolute;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.GridLength.IsAuto":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                    xamlMember = new XamlMember(this, "IsAuto", "Boolean");
                    xamlMember.Getter = get_402_GridLength_IsAuto;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.GridLength.IsStar":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                    xamlMember = new XamlMember(this, "IsStar", "Boolean");
                    xamlMember.Getter = get_403_GridLength_IsStar;
                    xamlMember.SetIsReadOnly();
                    break;
                // Cortex.App.Theme.StudioPillLabels
                case "Cortex.App.Theme.StudioPillLabels.Words":
                    userType = (XamlUserType)GetXamlTypeByName("Cortex.App.Theme.StudioPillLabels");
                    xamlMember = new XamlMember(this, "Words","Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.Getter = get_404_StudioPillLabels_Words;
                    xamlMember.Setter = set_404_StudioPillLabels_Words;
                    break;
                // Microsoft.UI.Xaml.Controls.TreeViewNode
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Children","System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                    xamlMember.Getter = get_405_TreeViewNode_Children;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Content","Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_406_TreeViewNode_Content;
                    xamlMember.Setter = set_406_TreeViewNode_Content;
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Depth","Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_407_TreeViewNode_Depth;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "HasChildren","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_408_TreeViewNode_HasChildren;
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "HasUnrealizedChildren","Boolean");
                    xamlMember.Getter = get_409_TreeViewNode_HasUnrealizedChildren;
                    xamlMember.Setter = set_409_TreeViewNode_HasUnrealizedChildren;
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "IsExpanded","Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_410_TreeViewNode_IsExpanded;
                    xamlMember.Setter = set_410_TreeViewNode_IsExpanded;
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                    userType = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Parent","Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember.Getter = get_411_TreeViewNode_Parent;
                    xamlMember.SetIsReadOnly();
                    break;
            }
            return xamlMember;
        }
    }
}

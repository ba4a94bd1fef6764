namespace Cortex.App.WinUI.Cortex_App_WinUI_XamlTypeInfo
{
    using global::System;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal partial class XamlTypeInfoProvider
    {
        /// <summary>
        /// Create a xaml type based on its Id.
        /// </summary>
        /// <returns>
        /// An IXamlType instance.
        /// </returns>
        Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            XamlSystemBaseType xamlType = null;

            string typeName = _typeNameTable[typeIndex];
            Type userType = _typeTable[typeIndex];

            switch (typeIndex)
            {
                case 0: //  Microsoft.UI.Xaml.XamlControlsResources
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_0_XamlControlsResources);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_0_XamlControlsResources);
                    userTypeInfo.DictionaryAdd =
                        new AddToDictionary(MapAdd_0_XamlControlsResources);
                    userTypeInfo.AddMemberName("UseCompactResources");
                    

                    xamlType = userTypeInfo;
                }
                break;

                case 1: //  Microsoft.UI.Xaml.Controls.IconElement
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 2: //  Microsoft.UI.Xaml.UIElement
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 3: //  Microsoft.UI.Xaml.DependencyObject
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 4: //  Cortex.App.Transcript.TranscriptTemplateSelector
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.DataTemplateSelector"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_4_TranscriptTemplateSelector);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_4_TranscriptTemplateSelector);
                    userTypeInfo.AddMemberName("UserBubble");
                    userTypeInfo.AddMemberName("AgentProse");
                    userTypeInfo.AddMemberName("MyLine");
                    userTypeInfo.AddMemberName("TheirLine");
                    userTypeInfo.AddMemberName("CardRow");
                    userTypeInfo.AddMemberName("Notes");
                    userTypeInfo.AddMemberName("TicketForm");
                    userTypeInfo.AddMemberName("Weather");
                    userTypeInfo.AddMemberName("Email");
                    userTypeInfo.AddMemberName("Movie");
                    userTypeInfo.AddMemberName("Score");
                    userTypeInfo.AddMemberName("Media");
                    userTypeInfo.AddMemberName("Video");
                    userTypeInfo.AddMemberName("ResultLink");
                    userTypeInfo.AddMemberName("Job");
                    userTypeInfo.AddMemberName("DesktopTask");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 5: //  Microsoft.UI.Xaml.Controls.DataTemplateSelector
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 6: //  Microsoft.UI.Xaml.FrameworkTemplate
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 7: //  Cortex.App.Transcript.CallColumn
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_7_CallColumn);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_7_CallColumn);
                    userTypeInfo.AddMemberName("IsBubble");
                    userTypeInfo.AddMemberName("IsLine");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 8: //  Microsoft.UI.Xaml.DependencyProperty
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 9: //  Cortex.App.Transcript.McpActionApprovalCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_9_McpActionApprovalCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_9_McpActionApprovalCardView);
                    userTypeInfo.AddMemberName("Card");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 10:
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 11: //  Cortex.App.Transcript.McpActionApprovalCardViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_11_McpActionApprovalCardViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 12: //  Cortex.App.Shared.ObservableObject
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_12_ObservableObject);
                    xamlType = userTypeInfo;
                }
                break;

                case 13: //  Cortex.App.Transcript.DesktopTaskCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_13_DesktopTaskCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_13_DesktopTaskCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Task");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 14: //  Cortex.App.Transcript.TranscriptEntry
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_14_TranscriptEntry);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 15: //  Cortex.App.Transcript.DesktopTaskLineViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_15_DesktopTaskLineViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 16: //  Cortex.App.Transcript.JobLineCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_16_JobLineCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_16_JobLineCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Job");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 17: //  Cortex.App.Transcript.JobLineViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_17_JobLineViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 18: //  Cortex.App.Transcript.ResultLinkCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_18_ResultLinkCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_18_ResultLinkCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Link");
                    userTypeInfo.AddMemberName("Spoken");
                    userTypeInfo.AddMemberName("Address");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 19: //  Cortex.App.Transcript.TranscriptEntry.ResultLinkRef
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_19_ResultLinkRef);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 20:
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 21: //  Cortex.App.Transcript.MediaCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_21_MediaCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_21_MediaCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Media");
                    userTypeInfo.AddMemberName("Videos");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 22: //  Cortex.App.Transcript.TranscriptEntry.MediaCardRef
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_22_MediaCardRef);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 23: //  Cortex.App.Transcript.TranscriptEntry.MediaCardRef.IReadOnlyList_CortexSearchResult_
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_23_IReadOnlyList);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 24: //  Cortex.App.Transcript.ScoreCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_24_ScoreCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_24_ScoreCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Games");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 25: //  Cortex.App.Transcript.TranscriptEntry.ScoreCardRef.IReadOnlyList_ScoreEntry_
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_25_IReadOnlyList);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 26: //  Cortex.App.Transcript.MovieCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_26_MovieCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_26_MovieCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Title");
                    userTypeInfo.AddMemberName("When");
                    userTypeInfo.AddMemberName("Link");
                    userTypeInfo.AddMemberName("Theaters");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 27: //  Cortex.App.Transcript.TranscriptEntry.MovieCardRef.IReadOnlyList_MovieShowing_
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_27_IReadOnlyList);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 28: //  Cortex.App.Transcript.EmailCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_28_EmailCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_28_EmailCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Summary");
                    userTypeInfo.AddMemberName("Rows");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 29: //  Cortex.App.Transcript.TranscriptEntry.EmailCardRef.IReadOnlyList_EmailMessage_
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_29_IReadOnlyList);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 30: //  Cortex.App.Transcript.WeatherCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_30_WeatherCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_30_WeatherCardView);
                    userTypeInfo.AddMemberName("Entry");
                    userTypeInfo.AddMemberName("Card");
                    userTypeInfo.AddMemberName("Today");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 31: //  Cortex.App.Transcript.TranscriptEntry.WeatherCardRef
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_31_WeatherCard);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 32: //  Cortex.App.Transcript.TranscriptEntry.WeatherDayRef
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_32_WeatherDay);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 33: //  Cortex.App.Transcript.TicketFormCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_33_TicketFormCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_33_TicketFormCardView);
                    userTypeInfo.AddMemberName("Card");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 34: //  Cortex.App.Transcript.TicketFormCardViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_34_TicketFormCardViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 35: //  Cortex.App.Call.CallCopyButton
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_35_CallCopyButton);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_35_CallCopyButton);
                    userTypeInfo.AddMemberName("Text");
                    userTypeInfo.AddMemberName("Label");
                    userTypeInfo.AddMemberName("IsCopied");
                    userTypeInfo.AddMemberName("Source");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 36: //  Microsoft.UI.Xaml.Controls.ListViewBase
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 37: //  Microsoft.UI.Xaml.Controls.ItemsControl
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 38: //  System.Func`2<Microsoft.UI.Xaml.DependencyObject, System.Boolean>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.MulticastDelegate"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_38_Func);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 39: //  System.MulticastDelegate
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Delegate"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_39_MulticastDelegate);
                    xamlType = userTypeInfo;
                }
                break;

                case 40: //  System.Delegate
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_40_Delegate);
                    xamlType = userTypeInfo;
                }
                break;

                case 41: //  Cortex.App.Call.TranslateLineMenu
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_41_TranslateLineMenu);
                    userTypeInfo.AddMemberName("Host");
                    userTypeInfo.AddMemberName("HasCopy");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 42: //  Microsoft.UI.Xaml.Controls.Border
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 43: //  Cortex.App.Call.CallLift
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_43_CallLift);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_43_CallLift);
                    userTypeInfo.AddMemberName("Radius");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 44: //  Microsoft.UI.Xaml.Controls.Grid
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 45: //  Microsoft.UI.Xaml.Controls.Panel
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 46: //  Cortex.App.Call.RebrandTexture
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Canvas"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_46_RebrandTexture);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_46_RebrandTexture);
                    userTypeInfo.AddMemberName("Layout");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 47: //  Microsoft.UI.Xaml.Controls.Canvas
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 48: //  Cortex.App.Theme.RebrandTextureLayout
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_48_RebrandTextureLayout);
                    userTypeInfo.AddEnumValue("HomeHeader", Cortex.App.Theme.RebrandTextureLayout.HomeHeader);
                    userTypeInfo.AddEnumValue("Call", Cortex.App.Theme.RebrandTextureLayout.Call);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 49: //  System.Enum
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_49_Enum);
                    xamlType = userTypeInfo;
                }
                break;

                case 50: //  System.ValueType
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_50_ValueType);
                    xamlType = userTypeInfo;
                }
                break;

                case 51: //  Cortex.App.Call.CallToggleButton
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_51_CallToggleButton);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_51_CallToggleButton);
                    userTypeInfo.AddMemberName("IsActive");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 52: //  Cortex.App.Call.CallFade
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_52_CallFade);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_52_CallFade);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 53: //  Cortex.App.Call.CodingSessionPanelView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_53_CodingSessionPanelView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_53_CodingSessionPanelView);
                    userTypeInfo.AddMemberName("Panel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 54: //  Cortex.App.Call.CodingSessionPanelViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_54_CodingSessionPanelViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 55: //  Cortex.App.Call.CallStatusBars
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Canvas"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_55_CallStatusBars);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_55_CallStatusBars);
                    userTypeInfo.AddMemberName("IsLive");
                    userTypeInfo.AddMemberName("Foreground");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 56: //  Microsoft.UI.Xaml.Shapes.Shape
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 57: //  Cortex.App.Call.Capsule
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_57_Capsule);
                    userTypeInfo.AddMemberName("Shape");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 58: //  Cortex.App.Call.CodingGuideView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_58_CodingGuideView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_58_CodingGuideView);
                    userTypeInfo.AddMemberName("Guide");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 59: //  Cortex.App.Call.CodingGuide
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_59_CodingGuide);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 60: //  Cortex.App.Call.TranslateCaptionsPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_60_TranslateCaptionsPanel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_60_TranslateCaptionsPanel);
                    userTypeInfo.AddMemberName("Call");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 61: //  Cortex.App.Call.CallViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_61_CallViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 62: //  Cortex.App.Call.TranslatePickerPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_62_TranslatePickerPanel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_62_TranslatePickerPanel);
                    userTypeInfo.AddMemberName("Picker");
                    userTypeInfo.AddMemberName("Rest");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 63: //  Cortex.App.Call.TranslatePickerViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_63_TranslatePickerViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 64: //  Cortex.App.Call.ModesPickerPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_64_ModesPickerPanel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_64_ModesPickerPanel);
                    userTypeInfo.AddMemberName("Picker");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 65: //  Cortex.App.Call.ModesPickerViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_65_ModesPickerViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 66: //  Cortex.App.Call.RebrandOrb
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_66_RebrandOrb);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_66_RebrandOrb);
                    userTypeInfo.AddMemberName("Tone");
                    userTypeInfo.AddMemberName("Entrance");
                    userTypeInfo.AddMemberName("Activity");
                    userTypeInfo.AddMemberName("Level");
                    userTypeInfo.AddMemberName("IsArmed");
                    userTypeInfo.AddMemberName("IsPressed");
                    userTypeInfo.AddMemberName("BreathesAtRest");
                    userTypeInfo.AddMemberName("Ink");
                    userTypeInfo.AddMemberName("LevelReadingGap");
                    userTypeInfo.AddMemberName("Glow");
                    userTypeInfo.AddMemberName("OnLight");
                    userTypeInfo.AddMemberName("LitAtRest");
                    userTypeInfo.AddMemberName("DrawnBox");
                    userTypeInfo.AddMemberName("Attention");
                    userTypeInfo.AddMemberName("Bloom");
                    userTypeInfo.AddMemberName("DrawInterval");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 67: //  Cortex.App.Theme.RebrandOrbTone
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_67_RebrandOrbTone);
                    userTypeInfo.AddEnumValue("Quartz", Cortex.App.Theme.RebrandOrbTone.Quartz);
                    userTypeInfo.AddEnumValue("OnTexture", Cortex.App.Theme.RebrandOrbTone.OnTexture);
                    userTypeInfo.AddEnumValue("Bare", Cortex.App.Theme.RebrandOrbTone.Bare);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 68: //  Cortex.Core.Appearance.Orb.OrbActivity
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_68_OrbActivity);
                    userTypeInfo.AddEnumValue("Idle", Cortex.Core.Appearance.Orb.OrbActivity.Idle);
                    userTypeInfo.AddEnumValue("Listening", Cortex.Core.Appearance.Orb.OrbActivity.Listening);
                    userTypeInfo.AddEnumValue("Thinking", Cortex.Core.Appearance.Orb.OrbActivity.Thinking);
                    userTypeInfo.AddEnumValue("Speaking", Cortex.Core.Appearance.Orb.OrbActivity.Speaking);
                    xamlType = userTypeInfo;
                }
                break;

                case 69: //  Windows.UI.Color
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_69_Color);
                    userTypeInfo.AddMemberName("A");
                    userTypeInfo.AddMemberName("R");
                    userTypeInfo.AddMemberName("G");
                    userTypeInfo.AddMemberName("B");
                    xamlType = userTypeInfo;
                }
                break;

                case 70: //  System.TimeSpan
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_70_TimeSpan);
                    xamlType = userTypeInfo;
                }
                break;

                case 71: //  Cortex.Core.Appearance.Orb.OrbGlow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_71_OrbGlow);
                    userTypeInfo.AddEnumValue("Quartz", Cortex.Core.Appearance.Orb.OrbGlow.Quartz);
                    userTypeInfo.AddEnumValue("Azure", Cortex.Core.Appearance.Orb.OrbGlow.Azure);
                    userTypeInfo.AddEnumValue("SpringGreen", Cortex.Core.Appearance.Orb.OrbGlow.SpringGreen);
                    userTypeInfo.AddEnumValue("Orange", Cortex.Core.Appearance.Orb.OrbGlow.Orange);
                    userTypeInfo.AddEnumValue("OffWhite", Cortex.Core.Appearance.Orb.OrbGlow.OffWhite);
                    xamlType = userTypeInfo;
                }
                break;

                case 72: //  Microsoft.UI.Xaml.Media.RectangleGeometry
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 73: //  System.Nullable`1<System.TimeSpan>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.SetBoxedType(GetXamlTypeByName("System.TimeSpan"));
                    userTypeInfo.BoxInstance = new BoxInstanceMethod(userTypeInfo.BoxType<System.TimeSpan>);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_73_Nullable);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 74: //  Cortex.App.Call.CallView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_74_CallView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("IslandSwitch");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 75: //  System.Action
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.MulticastDelegate"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_75_Action);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 76: //  Cortex.App.Call.CallPillLabel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_76_CallPillLabel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_76_CallPillLabel);
                    userTypeInfo.AddMemberName("Text");
                    userTypeInfo.AddMemberName("IsBusy");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 77: //  Cortex.App.Call.WrapPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_77_WrapPanel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_77_WrapPanel);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 78: //  Cortex.App.Call.Wpf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_78_WpfRounding);
                    userTypeInfo.AddMemberName("Natural");
                    userTypeInfo.AddMemberName("Height");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 79: //  Cortex.App.Call.Wpf.WpfTracking
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_79_Tracking);
                    userTypeInfo.AddMemberName("Pixels");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 80: //  Cortex.App.Call.WeatherDayView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_80_WeatherDayView);
                    userTypeInfo.AddMemberName("Day");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 81: //  Cortex.App.Call.RebrandSearchField
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_81_RebrandSearchField);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_81_RebrandSearchField);
                    userTypeInfo.AddMemberName("Text");
                    userTypeInfo.AddMemberName("Placeholder");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 82: //  Microsoft.UI.Xaml.Controls.ItemsRepeater
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_82_ItemsRepeater);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_82_ItemsRepeater);
                    userTypeInfo.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate");
                    userTypeInfo.AddMemberName("ItemTemplate");
                    userTypeInfo.AddMemberName("Background");
                    userTypeInfo.AddMemberName("HorizontalCacheLength");
                    userTypeInfo.AddMemberName("ItemTransitionProvider");
                    userTypeInfo.AddMemberName("ItemsSource");
                    userTypeInfo.AddMemberName("ItemsSourceView");
                    userTypeInfo.AddMemberName("Layout");
                    userTypeInfo.AddMemberName("VerticalCacheLength");

                    xamlType = userTypeInfo;
                }
                break;

                case 83: //  Microsoft.UI.Xaml.FrameworkElement
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 84: //  Microsoft.UI.Xaml.Controls.IItemCollectionTransitionProvider
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_84_ItemCollectionTransitionProvider);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 85: //  Microsoft.UI.Xaml.Controls.IItemsSourceView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_85_ItemsSourceView);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 86: //  Microsoft.UI.Xaml.Controls.Layout
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_86_Layout);
                    userTypeInfo.AddMemberName("IndexBasedLayoutOrientation");
                    xamlType = userTypeInfo;
                }
                break;

                case 87: //  Cortex.App.Call.KernedTextBlock
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_87_KernedTextBlock);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_87_KernedTextBlock);
                    userTypeInfo.AddMemberName("Kerning");
                    userTypeInfo.AddMemberName("Text");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 88:
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_88_ThemeDictionary);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_88_ThemeDictionary);
                    userTypeInfo.DictionaryAdd =
                        new AddToDictionary(MapAdd_88_ThemeDictionary);
                    userTypeInfo.AddMemberName("Light");
                    userTypeInfo.AddMemberName("Dark");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 89: //  Cortex.App.Island.DockedOrbActionItems
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_89_DockedOrbActionItems);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_89_DockedOrbActionItems);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 90: //  Cortex.App.Island.DockedOrbAskLabel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_90_DockedOrbAskLabel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_90_DockedOrbAskLabel);
                    userTypeInfo.AddMemberName("IsShown");
                    userTypeInfo.AddMemberName("Meeting");
                    userTypeInfo.AddMemberName("Allowed");
                    userTypeInfo.AddMemberName("CanReveal");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 91: //  Cortex.App.Meeting.IslandMeetingViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_91_IslandMeetingViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 92: //  Cortex.App.Island.DockedOrbBadge
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_92_DockedOrbBadge);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_92_DockedOrbBadge);
                    userTypeInfo.AddMemberName("IsShown");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 93: //  Cortex.App.Island.DockedOrbCardSurface
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_93_DockedOrbCardSurface);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_93_DockedOrbCardSurface);
                    userTypeInfo.AddMemberName("Wide");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 94: //  Cortex.App.Island.IslandCallView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_94_IslandCallView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_94_IslandCallView);
                    userTypeInfo.AddMemberName("OffersAttach");
                    userTypeInfo.AddMemberName("Page");
                    userTypeInfo.AddMemberName("Call");
                    userTypeInfo.AddMemberName("CanInterrupt");
                    userTypeInfo.AddMemberName("IsTyping");
                    userTypeInfo.AddMemberName("KeepsTypedDraft");
                    userTypeInfo.AddMemberName("CanType");
                    userTypeInfo.AddMemberName("CanChangeMode");
                    userTypeInfo.AddMemberName("Mode");
                    userTypeInfo.AddMemberName("ModeOff");
                    userTypeInfo.AddMemberName("DictatesBeside");
                    userTypeInfo.AddMemberName("Waiting");
                    userTypeInfo.AddMemberName("CanStopTask");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 95: //  Cortex.App.Island.IslandCallPage
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_95_IslandCallPage);
                    userTypeInfo.AddEnumValue("Live", Cortex.App.Island.IslandCallPage.Live);
                    userTypeInfo.AddEnumValue("Switcher", Cortex.App.Island.IslandCallPage.Switcher);
                    userTypeInfo.AddEnumValue("Languages", Cortex.App.Island.IslandCallPage.Languages);
                    xamlType = userTypeInfo;
                }
                break;

                case 96: //  System.Nullable`1<Cortex.App.Modes.CortexMode>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.SetBoxedType(GetXamlTypeByName("Cortex.App.Modes.CortexMode"));
                    userTypeInfo.BoxInstance = new BoxInstanceMethod(userTypeInfo.BoxType<Cortex.App.Modes.CortexMode>);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_96_Nullable);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 97: //  Cortex.App.Modes.CortexMode
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_97_CortexMode);
                    userTypeInfo.AddEnumValue("Talk", Cortex.App.Modes.CortexMode.Talk);
                    userTypeInfo.AddEnumValue("Translate", Cortex.App.Modes.CortexMode.Translate);
                    userTypeInfo.AddEnumValue("Dictate", Cortex.App.Modes.CortexMode.Dictate);
                    userTypeInfo.AddEnumValue("Desktop", Cortex.App.Modes.CortexMode.Desktop);
                    userTypeInfo.AddEnumValue("Coding", Cortex.App.Modes.CortexMode.Coding);
                    userTypeInfo.AddEnumValue("Meeting", Cortex.App.Modes.CortexMode.Meeting);
                    xamlType = userTypeInfo;
                }
                break;

                case 98: //  Cortex.App.Island.IslandModeOff
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_98_IslandModeOff);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 99: //  System.Nullable`1<Cortex.App.Island.IslandWaiting>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.SetBoxedType(GetXamlTypeByName("Cortex.App.Island.IslandWaiting"));
                    userTypeInfo.BoxInstance = new BoxInstanceMethod(userTypeInfo.BoxType<Cortex.App.Island.IslandWaiting>);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_99_Nullable);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 100: //  Cortex.App.Island.IslandWaiting
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_100_IslandWaiting);
                    userTypeInfo.AddEnumValue("Offline", Cortex.App.Island.IslandWaiting.Offline);
                    userTypeInfo.AddEnumValue("MicOff", Cortex.App.Island.IslandWaiting.MicOff);
                    userTypeInfo.AddEnumValue("CallFailed", Cortex.App.Island.IslandWaiting.CallFailed);
                    userTypeInfo.AddEnumValue("ToolApproval", Cortex.App.Island.IslandWaiting.ToolApproval);
                    userTypeInfo.AddEnumValue("DesktopTask", Cortex.App.Island.IslandWaiting.DesktopTask);
                    userTypeInfo.AddEnumValue("Connect", Cortex.App.Island.IslandWaiting.Connect);
                    xamlType = userTypeInfo;
                }
                break;

                case 101: //  Cortex.App.Island.MeetingParticipantsPane
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_101_MeetingParticipantsPane);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_101_MeetingParticipantsPane);
                    userTypeInfo.AddMemberName("Model");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 102: //  Cortex.App.Island.MeetingParticipantsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_102_MeetingParticipantsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 103: //  Cortex.App.Island.TourClipPane
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_103_TourClipPane);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_103_TourClipPane);
                    userTypeInfo.AddMemberName("Stage");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 104: //  Cortex.App.Island.TourClipStage
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_104_TourClipStage);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 105: //  Cortex.App.Island.DockedOrbMeetingView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_105_DockedOrbMeetingView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_105_DockedOrbMeetingView);
                    userTypeInfo.AddMemberName("Meeting");
                    userTypeInfo.AddMemberName("ListenClock");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 106: //  System.Func`2<System.TimeSpan, System.String>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.MulticastDelegate"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_106_Func);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 107: //  Cortex.App.Island.DockedOrbCard
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_107_DockedOrbCard);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_107_DockedOrbCard);
                    userTypeInfo.AddMemberName("CallView");
                    userTypeInfo.AddMemberName("MoreButton");
                    userTypeInfo.AddMemberName("MeetingView");
                    userTypeInfo.AddMemberName("HoldsMeeting");
                    userTypeInfo.AddMemberName("CallContent");
                    userTypeInfo.AddMemberName("Participants");
                    userTypeInfo.AddMemberName("TourClip");
                    userTypeInfo.AddMemberName("PanelContent");
                    userTypeInfo.AddMemberName("FooterHeight");
                    userTypeInfo.AddMemberName("IsFull");
                    userTypeInfo.AddMemberName("IsFullCall");
                    userTypeInfo.AddMemberName("IsOpen");
                    userTypeInfo.AddMemberName("Layout");
                    userTypeInfo.AddMemberName("CardSize");
                    userTypeInfo.AddMemberName("BoundsHeight");
                    userTypeInfo.AddMemberName("BoundsWidth");
                    userTypeInfo.AddMemberName("Tuning");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 108: //  Cortex.App.Island.IslandPanelContent
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_108_IslandPanelContent);
                    userTypeInfo.AddEnumValue("Call", Cortex.App.Island.IslandPanelContent.Call);
                    userTypeInfo.AddEnumValue("Modes", Cortex.App.Island.IslandPanelContent.Modes);
                    userTypeInfo.AddEnumValue("Meeting", Cortex.App.Island.IslandPanelContent.Meeting);
                    xamlType = userTypeInfo;
                }
                break;

                case 109: //  System.Nullable`1<Cortex.App.Island.DockedOrbLayout>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.SetBoxedType(GetXamlTypeByName("Cortex.App.Island.DockedOrbLayout"));
                    userTypeInfo.BoxInstance = new BoxInstanceMethod(userTypeInfo.BoxType<Cortex.App.Island.DockedOrbLayout>);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_109_Nullable);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 110: //  Cortex.App.Island.DockedOrbLayout
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_110_DockedOrbLayout);
                    xamlType = userTypeInfo;
                }
                break;

                case 111: //  Cortex.App.Island.IslandSize
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_111_IslandSize);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 112: //  Cortex.App.Island.DockedOrbTuning
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_112_DockedOrbTuning);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 113: //  Cortex.App.Island.DockedOrbDoneLine
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_113_DockedOrbDoneLine);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_113_DockedOrbDoneLine);
                    userTypeInfo.AddMemberName("Line");
                    userTypeInfo.AddMemberName("IsShowing");
                    userTypeInfo.AddMemberName("Withheld");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 114: //  Cortex.App.Island.DockedOrbDoneLineContent
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_114_DockedOrbDoneLineContent);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 115: //  Cortex.App.Island.DockedOrbHoverPill
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_115_DockedOrbHoverPill);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_115_DockedOrbHoverPill);
                    userTypeInfo.AddMemberName("IsShown");
                    userTypeInfo.AddMemberName("Allowed");
                    userTypeInfo.AddMemberName("PointerOverOrb");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 116: //  Cortex.App.Island.DockedOrbListenPill
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_116_DockedOrbListenPill);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_116_DockedOrbListenPill);
                    userTypeInfo.AddMemberName("Clock");
                    userTypeInfo.AddMemberName("ListeningOnly");
                    userTypeInfo.AddMemberName("IsShown");
                    userTypeInfo.AddMemberName("Meeting");
                    userTypeInfo.AddMemberName("Allowed");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 117: //  Cortex.App.Island.DockedOrbRecPill
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_117_DockedOrbRecPill);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_117_DockedOrbRecPill);
                    userTypeInfo.AddMemberName("Meeting");
                    userTypeInfo.AddMemberName("IsShown");
                    userTypeInfo.AddMemberName("Allowed");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 118: //  Cortex.App.Island.IslandCardView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_118_IslandCardView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_118_IslandCardView);
                    userTypeInfo.AddMemberName("Limit");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 119: //  Cortex.App.Island.IslandModeSegments
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_119_IslandModeSegments);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_119_IslandModeSegments);
                    userTypeInfo.AddMemberName("Items");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 120: //  System.Collections.Generic.IReadOnlyList`1<System.String>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_120_IReadOnlyList);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 121: //  Cortex.App.Island.IslandLanguages
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_121_IslandLanguages);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_121_IslandLanguages);
                    userTypeInfo.AddMemberName("Picker");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 122: //  Cortex.App.Island.IslandReplyText
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_122_IslandReplyText);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_122_IslandReplyText);
                    userTypeInfo.AddMemberName("Limit");
                    userTypeInfo.AddMemberName("LineHeight");
                    userTypeInfo.AddMemberName("TextStyle");
                    userTypeInfo.AddMemberName("Ink");
                    userTypeInfo.AddMemberName("Text");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 123: //  Microsoft.UI.Xaml.Controls.Control
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 124: //  Microsoft.UI.Xaml.Controls.ProgressRing
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_124_ProgressRing);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_124_ProgressRing);
                    userTypeInfo.AddMemberName("IsActive");
                    userTypeInfo.AddMemberName("IsIndeterminate");
                    userTypeInfo.AddMemberName("Maximum");
                    userTypeInfo.AddMemberName("Minimum");
                    userTypeInfo.AddMemberName("TemplateSettings");
                    userTypeInfo.AddMemberName("Value");
                    xamlType = userTypeInfo;
                }
                break;

                case 125: //  Microsoft.UI.Xaml.Shapes.Line
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 126: //  Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_126_ProgressRingTemplateSettings);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 127: //  Cortex.App.Island.IslandTailText
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_127_IslandTailText);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_127_IslandTailText);
                    userTypeInfo.AddMemberName("Lines");
                    userTypeInfo.AddMemberName("TextStyle");
                    userTypeInfo.AddMemberName("Ink");
                    userTypeInfo.AddMemberName("Text");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 128: //  Cortex.App.Island.IslandMeetingView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_128_IslandMeetingView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_128_IslandMeetingView);
                    userTypeInfo.AddMemberName("Meeting");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 129: //  Cortex.App.Island.IslandModeTiles
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_129_IslandModeTiles);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_129_IslandModeTiles);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 130: //  Cortex.App.Island.IslandModesView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_130_IslandModesView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_130_IslandModesView);
                    userTypeInfo.AddMemberName("Picker");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 131: //  Cortex.App.Island.IslandSurface
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Canvas"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_131_IslandSurface);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_131_IslandSurface);
                    userTypeInfo.AddMemberName("ShowsScrap");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 132: //  Cortex.App.Island.IslandWindow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_132_IslandWindow);
                    userTypeInfo.AddMemberName("ModesPicker");
                    userTypeInfo.AddMemberName("PanelContent");
                    userTypeInfo.AddMemberName("PillOut");
                    userTypeInfo.AddMemberName("Meeting");
                    userTypeInfo.AddMemberName("IsFullCall");
                    userTypeInfo.AddMemberName("MenuState");
                    userTypeInfo.AddMemberName("MenuShowsShrink");
                    userTypeInfo.AddMemberName("State");
                    userTypeInfo.AddMemberName("Phase");
                    userTypeInfo.AddMemberName("IsPanelOpen");
                    userTypeInfo.AddMemberName("IsVisible");
                    userTypeInfo.AddMemberName("Hwnd");
                    userTypeInfo.AddMemberName("CallContent");
                    userTypeInfo.AddMemberName("RootElement");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 133: //  Microsoft.UI.Xaml.Window
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 134: //  System.Func`2<Cortex.App.Island.IslandState, System.Windows.Point>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.MulticastDelegate"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_134_Func);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 135: //  Cortex.App.Island.IslandState
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_135_IslandState);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 136: //  Cortex.App.Island.IslandPhase
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_136_IslandPhase);
                    userTypeInfo.AddEnumValue("Resting", Cortex.App.Island.IslandPhase.Resting);
                    userTypeInfo.AddEnumValue("Pressed", Cortex.App.Island.IslandPhase.Pressed);
                    userTypeInfo.AddEnumValue("Dragging", Cortex.App.Island.IslandPhase.Dragging);
                    userTypeInfo.AddEnumValue("Arming", Cortex.App.Island.IslandPhase.Arming);
                    userTypeInfo.AddEnumValue("Growing", Cortex.App.Island.IslandPhase.Growing);
                    userTypeInfo.AddEnumValue("Call", Cortex.App.Island.IslandPhase.Call);
                    userTypeInfo.AddEnumValue("Shrinking", Cortex.App.Island.IslandPhase.Shrinking);
                    xamlType = userTypeInfo;
                }
                break;

                case 137: //  System.IntPtr
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_137_IntPtr);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 138: //  Cortex.App.MainWindow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_138_MainWindow);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_138_MainWindow);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 139: //  Cortex.App.Pages.Personalize.ModesView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_139_ModesView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("InTree");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 140: //  Cortex.App.Pages.Personalize.ModesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_140_ModesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 141: //  Cortex.App.Pages.Personalize.PersonalizeViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_141_PersonalizeViewModel);
                    xamlType = userTypeInfo;
                }
                break;

                case 142: //  Cortex.App.Shell.Studio.Wpf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_142_WpfCentring);
                    userTypeInfo.AddMemberName("Horizontal");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 143: //  Cortex.App.Pages.Approvals.ApprovalsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_143_ApprovalsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 144: //  Cortex.App.Pages.Approvals.ApprovalsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_144_ApprovalsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 145: //  Cortex.App.Pages.Details.DetailsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_145_DetailsViewModel);
                    xamlType = userTypeInfo;
                }
                break;

                case 146: //  Cortex.App.Pages.Details.BriefingDetailView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_146_BriefingDetailView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 147: //  Cortex.App.Pages.Details.BriefingDetailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_147_BriefingDetailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 148: //  Cortex.App.Pages.Details.PriorityDot
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_148_PriorityDot);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_148_PriorityDot);
                    userTypeInfo.AddMemberName("Priority");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 149: //  Cortex.Core.Features.Briefing.BriefingPriority
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_149_BriefingPriority);
                    userTypeInfo.AddEnumValue("Urgent", Cortex.Core.Features.Briefing.BriefingPriority.Urgent);
                    userTypeInfo.AddEnumValue("High", Cortex.Core.Features.Briefing.BriefingPriority.High);
                    userTypeInfo.AddEnumValue("Normal", Cortex.Core.Features.Briefing.BriefingPriority.Normal);
                    userTypeInfo.AddEnumValue("Low", Cortex.Core.Features.Briefing.BriefingPriority.Low);
                    userTypeInfo.AddEnumValue("Unknown", Cortex.Core.Features.Briefing.BriefingPriority.Unknown);
                    xamlType = userTypeInfo;
                }
                break;

                case 150: //  Cortex.App.Pages.Details.BriefingFeedView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_150_BriefingFeedView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("StudioActions");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 151: //  Cortex.App.Pages.Details.BriefingFeedViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_151_BriefingFeedViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 152: //  Cortex.App.Pages.Details.ReadableColumn
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_152_ReadableColumn);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_152_ReadableColumn);
                    userTypeInfo.AddMemberName("Cap");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 153: //  Cortex.App.Pages.Details.ClockPicker
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.StackPanel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_153_ClockPicker);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_153_ClockPicker);
                    userTypeInfo.AddMemberName("BoxStyle");
                    userTypeInfo.AddMemberName("Clock");
                    userTypeInfo.AddMemberName("FlushEnd");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 154: //  Microsoft.UI.Xaml.Controls.StackPanel
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 155: //  Cortex.App.Pages.Details.ClockPicker.ClockField
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_155_ClockField);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 156: //  Cortex.App.Pages.Details.BriefingSettingsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_156_BriefingSettingsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 157: //  Cortex.App.Pages.Details.BriefingSettingsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_157_BriefingSettingsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 158: //  Cortex.App.Pages.Details.SettingsDropdown
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_158_SettingsDropdown);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_158_SettingsDropdown);
                    userTypeInfo.AddMemberName("ItemsSource");
                    userTypeInfo.AddMemberName("SelectedItem");
                    userTypeInfo.AddMemberName("DisplayMemberPath");
                    userTypeInfo.AddMemberName("SeparatesFirst");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 159: //  System.Collections.IEnumerable
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_159_IEnumerable);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 160: //  Cortex.App.Pages.Details.CommuteCallSettingsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_160_CommuteCallSettingsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 161: //  Cortex.App.Pages.Details.CommuteCallSettingsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_161_CommuteCallSettingsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 162: //  Cortex.App.Pages.Details.ListDetailView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_162_ListDetailView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 163: //  Cortex.App.Pages.Details.ListDetailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_163_ListDetailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 164: //  Cortex.App.Pages.Details.ListsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_164_ListsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 165: //  Cortex.App.Pages.Details.ListsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_165_ListsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 166: //  Cortex.App.Pages.Details.PhoneVerificationView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_166_PhoneVerificationView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 167: //  Cortex.App.Pages.Details.PhoneVerificationViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_167_PhoneVerificationViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 168: //  Cortex.App.Pages.Details.ScheduleDetailView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_168_ScheduleDetailView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 169: //  Cortex.App.Pages.Details.ScheduleDetailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_169_ScheduleDetailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 170: //  Cortex.App.Pages.Details.ScheduleFormView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_170_ScheduleFormView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 171: //  Cortex.App.Pages.Details.ScheduleFormViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_171_ScheduleFormViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 172: //  Cortex.App.Pages.Details.SchedulesView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_172_SchedulesView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("NewScheduleLabel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 173: //  Cortex.App.Pages.Details.SchedulesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_173_SchedulesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 174: //  Cortex.App.Pages.Details.GlassPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_174_GlassPanel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_174_GlassPanel);
                    userTypeInfo.AddMemberName("Art");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 175: //  Microsoft.UI.Xaml.Controls.StackLayout
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.VirtualizingLayout"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_175_StackLayout);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_175_StackLayout);
                    userTypeInfo.AddMemberName("Spacing");
                    userTypeInfo.AddMemberName("Orientation");

                    xamlType = userTypeInfo;
                }
                break;

                case 176: //  Microsoft.UI.Xaml.Controls.VirtualizingLayout
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Layout"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_176_VirtualizingLayout);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_176_VirtualizingLayout);
                    xamlType = userTypeInfo;
                }
                break;

                case 177: //  Microsoft.UI.Xaml.DependencyObjectCollection
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 178: //  Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_178_IndexBasedLayoutOrientation);
                    userTypeInfo.AddEnumValue("None", Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.None);
                    userTypeInfo.AddEnumValue("TopToBottom", Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.TopToBottom);
                    userTypeInfo.AddEnumValue("LeftToRight", Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.LeftToRight);
                    xamlType = userTypeInfo;
                }
                break;

                case 179: //  Cortex.App.Pages.Details.DemoFrontHero
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_179_DemoFrontHero);
                    userTypeInfo.AddMemberName("Front");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 180: //  Cortex.App.Pages.Details.DemoFrontViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_180_DemoFrontViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 181: //  Microsoft.UI.Xaml.Documents.Span
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 182: //  Cortex.App.Pages.Details.DemoSettingRow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_182_DemoSettingRow);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_182_DemoSettingRow);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 183: //  Cortex.App.Pages.Details.DemoSettingsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_183_DemoSettingsView);
                    userTypeInfo.AddMemberName("Settings");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 184: //  Cortex.App.Pages.Details.DemoSettingsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_184_DemoSettingsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 185: //  Cortex.App.Pages.Details.EmptyStateView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_185_EmptyStateView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_185_EmptyStateView);
                    userTypeInfo.AddMemberName("Glyph");
                    userTypeInfo.AddMemberName("Title");
                    userTypeInfo.AddMemberName("Message");
                    userTypeInfo.AddMemberName("PrimaryTitle");
                    userTypeInfo.AddMemberName("PrimaryCommand");
                    userTypeInfo.AddMemberName("SecondaryTitle");
                    userTypeInfo.AddMemberName("SecondaryCommand");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 186: //  System.Windows.Input.ICommand
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_186_ICommand);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 187: //  Cortex.App.Theme.AdaptiveGrid
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_187_AdaptiveGrid);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_187_AdaptiveGrid);
                    userTypeInfo.AddMemberName("MinItemWidth");
                    userTypeInfo.AddMemberName("MaxColumns");
                    userTypeInfo.AddMemberName("Spacing");
                    userTypeInfo.AddMemberName("Columns");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 188: //  Cortex.App.Theme.DashedRule
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_188_DashedRule);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_188_DashedRule);
                    userTypeInfo.AddMemberName("Stroke");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 189: //  Cortex.App.Pages.Home.HomeView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_189_HomeView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("Rail");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 190: //  Cortex.App.Pages.Home.HomeViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_190_HomeViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 191: //  Cortex.App.Pages.Home.ShellRail
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_191_ShellRail);
                    userTypeInfo.SetIsReturnTypeStub();
                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 192: //  Cortex.App.Pages.Home.StudioTour
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_192_StudioTour);
                    userTypeInfo.AddMemberName("Target");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 193: //  Cortex.App.Pages.Home.StudioTextureView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Canvas"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_193_StudioTextureView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_193_StudioTextureView);
                    userTypeInfo.AddMemberName("Texture");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 194: //  Cortex.App.Shell.Studio.StudioTexture
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_194_StudioTexture);
                    userTypeInfo.AddEnumValue("Aubergine", Cortex.App.Shell.Studio.StudioTexture.Aubergine);
                    userTypeInfo.AddEnumValue("Twilight", Cortex.App.Shell.Studio.StudioTexture.Twilight);
                    userTypeInfo.AddEnumValue("Ocean", Cortex.App.Shell.Studio.StudioTexture.Ocean);
                    userTypeInfo.AddEnumValue("PurplePink", Cortex.App.Shell.Studio.StudioTexture.PurplePink);
                    userTypeInfo.AddEnumValue("Sunset", Cortex.App.Shell.Studio.StudioTexture.Sunset);
                    userTypeInfo.AddEnumValue("Haze", Cortex.App.Shell.Studio.StudioTexture.Haze);
                    userTypeInfo.AddEnumValue("Storm", Cortex.App.Shell.Studio.StudioTexture.Storm);
                    userTypeInfo.AddEnumValue("Teal", Cortex.App.Shell.Studio.StudioTexture.Teal);
                    userTypeInfo.AddEnumValue("Rosa", Cortex.App.Shell.Studio.StudioTexture.Rosa);
                    userTypeInfo.AddEnumValue("Coastal", Cortex.App.Shell.Studio.StudioTexture.Coastal);
                    xamlType = userTypeInfo;
                }
                break;

                case 195: //  Cortex.App.Pages.Home.StudioHomeHero
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_195_StudioHomeHero);
                    userTypeInfo.AddMemberName("Hero");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 196: //  Cortex.App.Pages.Home.StudioHeroViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_196_StudioHeroViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 197: //  Microsoft.UI.Xaml.Media.GradientStop
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 198: //  Cortex.App.Pages.Home.ModeTourAnchors
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_198_ModeTourAnchors);
                    userTypeInfo.AddMemberName("Target");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 199: //  Cortex.App.Pages.Details.NoteDetailView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_199_NoteDetailView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 200: //  Cortex.App.Pages.Details.NoteDetailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_200_NoteDetailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 201: //  Cortex.App.Pages.Details.NoteHistoryView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_201_NoteHistoryView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("InTree");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 202: //  Cortex.App.Pages.Details.NoteHistoryViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Details.DetailsViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_202_NoteHistoryViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 203: //  Cortex.App.Pages.Details.NotetakeLiveView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_203_NotetakeLiveView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 204: //  Cortex.App.Pages.Details.NotetakeViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_204_NotetakeViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 205: //  Cortex.App.Pages.Details.AboutYouView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_205_AboutYouView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 206: //  Cortex.App.Pages.Details.AboutYouViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_206_AboutYouViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 207: //  Cortex.App.Theme.SettingsRow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_207_SettingsRow);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_207_SettingsRow);
                    userTypeInfo.SetContentPropertyName("Cortex.App.Theme.SettingsRow.Trailing");
                    userTypeInfo.AddMemberName("Trailing");
                    userTypeInfo.AddMemberName("Title");
                    userTypeInfo.AddMemberName("Subtitle");
                    userTypeInfo.AddMemberName("TitleBrush");
                    userTypeInfo.AddMemberName("Info");
                    userTypeInfo.AddMemberName("SubtitleBrush");
                    userTypeInfo.AddMemberName("Footer");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 208: //  Microsoft.UI.Xaml.Controls.ContentControl
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 209: //  Cortex.App.Theme.SettingsPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_209_SettingsPanel);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_209_SettingsPanel);
                    userTypeInfo.SetContentPropertyName("Cortex.App.Theme.SettingsPanel.Body");
                    userTypeInfo.AddMemberName("Body");
                    userTypeInfo.AddMemberName("Caption");
                    userTypeInfo.AddMemberName("Header");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 210: //  Cortex.App.Pages.Personalize.Connect.RolesView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_210_RolesView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 211: //  Cortex.App.Pages.Personalize.Connect.RolesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_211_RolesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 212: //  Cortex.App.Theme.InfoButton
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_212_InfoButton);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_212_InfoButton);
                    userTypeInfo.AddMemberName("Text");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 213: //  Cortex.App.Pages.Personalize.AboutView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_213_AboutView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 214: //  Cortex.App.Pages.Personalize.AboutViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_214_AboutViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 215: //  Cortex.App.Pages.Personalize.Mcp.FluentExpander
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_215_FluentExpander);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_215_FluentExpander);
                    userTypeInfo.SetContentPropertyName("Cortex.App.Pages.Personalize.Mcp.FluentExpander.Body");
                    userTypeInfo.AddMemberName("Body");
                    userTypeInfo.AddMemberName("Header");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 216: //  Cortex.App.Pages.Personalize.Connect.RebrandPicker
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_216_RebrandPicker);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_216_RebrandPicker);
                    userTypeInfo.AddMemberName("ItemsSource");
                    userTypeInfo.AddMemberName("SelectedItem");
                    userTypeInfo.AddMemberName("DisplayMemberPath");
                    userTypeInfo.AddMemberName("IsField");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 217: //  Cortex.App.Pages.Personalize.Connect.AIToolsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_217_AIToolsView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("InTree");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 218: //  Cortex.App.Pages.Personalize.Connect.AIToolsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_218_AIToolsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 219: //  Cortex.App.Theme.SettingsSegmentedControl
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_219_SettingsSegmentedControl);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_219_SettingsSegmentedControl);
                    userTypeInfo.AddMemberName("ItemsSource");
                    userTypeInfo.AddMemberName("SelectedItem");
                    userTypeInfo.AddMemberName("DisplayMemberPath");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 220: //  Cortex.App.Theme.LeadingColumn
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Panel"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_220_LeadingColumn);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_220_LeadingColumn);
                    userTypeInfo.AddMemberName("ColumnWidth");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 221: //  Cortex.App.Pages.Personalize.Connect.AppActionsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_221_AppActionsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 222: //  Cortex.App.Pages.Personalize.Connect.AppActionsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_222_AppActionsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 223: //  Cortex.App.Pages.Personalize.Connect.ConnectAppTemplates
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.DataTemplateSelector"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_223_ConnectAppTemplates);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_223_ConnectAppTemplates);
                    userTypeInfo.AddMemberName("Vault");
                    userTypeInfo.AddMemberName("Server");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 224: //  Cortex.App.Pages.Personalize.Connect.ConnectAppView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_224_ConnectAppView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 225: //  Cortex.App.Pages.Personalize.Connect.ConnectAppViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_225_ConnectAppViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 226: //  Cortex.App.Pages.Personalize.Connect.ConnectorPrompts
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_226_ConnectorPrompts);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 227: //  Cortex.App.Pages.Personalize.Connect.ConnectorsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_227_ConnectorsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 228: //  Cortex.App.Pages.Personalize.Connect.ConnectorsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_228_ConnectorsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 229: //  Microsoft.UI.Xaml.Controls.ProgressBar
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_229_ProgressBar);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_229_ProgressBar);
                    userTypeInfo.AddMemberName("IsIndeterminate");
                    userTypeInfo.AddMemberName("ShowError");
                    userTypeInfo.AddMemberName("ShowPaused");
                    userTypeInfo.AddMemberName("TemplateSettings");
                    xamlType = userTypeInfo;
                }
                break;

                case 230: //  Microsoft.UI.Xaml.Controls.Primitives.RangeBase
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 231: //  Microsoft.UI.Xaml.Controls.Primitives.ProgressBarTemplateSettings
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_231_ProgressBarTemplateSettings);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 232: //  Cortex.App.Pages.Personalize.Account.CortexComputerView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_232_CortexComputerView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 233: //  Cortex.App.Pages.Personalize.Account.CortexComputerViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_233_CortexComputerViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 234: //  Cortex.App.Pages.Personalize.Account.DoNotCallView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_234_DoNotCallView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("StudioActions");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 235: //  Cortex.App.Pages.Personalize.Account.DoNotCallViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_235_DoNotCallViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 236: //  Cortex.App.Pages.Personalize.PersonalizeIndexView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_236_PersonalizeIndexView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 237: //  Cortex.App.Pages.Personalize.PersonalizeIndexViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_237_PersonalizeIndexViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 238: //  Cortex.App.Pages.Personalize.KeytermsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_238_KeytermsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 239: //  Cortex.App.Pages.Personalize.KeytermsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_239_KeytermsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 240: //  Cortex.App.Theme.ThemePreview
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Canvas"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_240_ThemePreview);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_240_ThemePreview);
                    userTypeInfo.AddMemberName("Theme");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 241: //  Cortex.Core.Appearance.AppTheme
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_241_AppTheme);
                    userTypeInfo.AddEnumValue("CleanDark", Cortex.Core.Appearance.AppTheme.CleanDark);
                    userTypeInfo.AddEnumValue("Light", Cortex.Core.Appearance.AppTheme.Light);
                    userTypeInfo.AddEnumValue("Automatic", Cortex.Core.Appearance.AppTheme.Automatic);
                    xamlType = userTypeInfo;
                }
                break;

                case 242: //  Cortex.App.Pages.Personalize.LeafPages.AccountLeaf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_242_AccountLeaf);
                    userTypeInfo.AddMemberName("Page");
                    userTypeInfo.AddMemberName("Index");
                    userTypeInfo.AddMemberName("Settings");
                    userTypeInfo.AddMemberName("About");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 243: //  Cortex.App.Pages.Personalize.LeafPages.PersonalizeLeafPageViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_243_PersonalizeLeafPageViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 244: //  Cortex.App.Pages.Personalize.Account.SettingsIndexViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_244_SettingsIndexViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 245: //  Cortex.App.Pages.Personalize.LeafPages.AppsLeaf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_245_AppsLeaf);
                    userTypeInfo.AddMemberName("Page");
                    userTypeInfo.AddMemberName("Apps");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 246: //  Cortex.App.Pages.Personalize.LeafPages.AppsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_246_AppsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 247: //  Cortex.App.Pages.Personalize.LeafPages.AudioDevicesPanel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_247_AudioDevicesPanel);
                    userTypeInfo.AddMemberName("Devices");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 248: //  Cortex.App.Pages.Personalize.LeafPages.AudioDevicesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_248_AudioDevicesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 249: //  Cortex.App.Pages.Personalize.LeafPages.DeveloperLeaf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_249_DeveloperLeaf);
                    userTypeInfo.AddMemberName("Page");
                    userTypeInfo.AddMemberName("Tools");
                    userTypeInfo.AddMemberName("Files");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 250: //  Cortex.App.Pages.Personalize.LeafPages.SpeechServerSetupViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_250_SpeechServerSetupViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 251: //  Cortex.App.Pages.Personalize.Tree.PersonalizeTreeBadge
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_251_PersonalizeTreeBadge);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_251_PersonalizeTreeBadge);
                    userTypeInfo.AddMemberName("Glyph");
                    userTypeInfo.AddMemberName("Crop");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 252: //  Cortex.App.Pages.Personalize.Tree.TextureCrop
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_252_TextureCrop);
                    userTypeInfo.AddEnumValue("Center", Cortex.App.Pages.Personalize.Tree.TextureCrop.Center);
                    userTypeInfo.AddEnumValue("Top", Cortex.App.Pages.Personalize.Tree.TextureCrop.Top);
                    userTypeInfo.AddEnumValue("Bottom", Cortex.App.Pages.Personalize.Tree.TextureCrop.Bottom);
                    userTypeInfo.AddEnumValue("Leading", Cortex.App.Pages.Personalize.Tree.TextureCrop.Leading);
                    userTypeInfo.AddEnumValue("Trailing", Cortex.App.Pages.Personalize.Tree.TextureCrop.Trailing);
                    userTypeInfo.AddEnumValue("TopLeading", Cortex.App.Pages.Personalize.Tree.TextureCrop.TopLeading);
                    userTypeInfo.AddEnumValue("TopTrailing", Cortex.App.Pages.Personalize.Tree.TextureCrop.TopTrailing);
                    userTypeInfo.AddEnumValue("BottomLeading", Cortex.App.Pages.Personalize.Tree.TextureCrop.BottomLeading);
                    userTypeInfo.AddEnumValue("BottomTrailing", Cortex.App.Pages.Personalize.Tree.TextureCrop.BottomTrailing);
                    xamlType = userTypeInfo;
                }
                break;

                case 253: //  Cortex.App.Shell.Studio.StudioBreadcrumb
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_253_StudioBreadcrumb);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_253_StudioBreadcrumb);
                    userTypeInfo.AddMemberName("Actions");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 254: //  Cortex.App.Pages.Personalize.LeafPages.LeafPageView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_254_LeafPageView);
                    userTypeInfo.AddMemberName("Page");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 255: //  Cortex.App.Pages.Personalize.LeafPages.NextStepRow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_255_NextStepRow);
                    userTypeInfo.AddMemberName("Step");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 256: //  Cortex.App.Pages.Personalize.LeafPages.PersonalizeNextStepViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_256_PersonalizeNextStepViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 257: //  Cortex.App.Pages.Personalize.Tree.AmbientCard
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_257_AmbientCard);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_257_AmbientCard);
                    userTypeInfo.AddMemberName("Radius");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 258: //  Cortex.App.Pages.Personalize.Tree.RebrandAccentedSymbol
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_258_RebrandAccentedSymbol);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_258_RebrandAccentedSymbol);
                    userTypeInfo.AddMemberName("Glyph");
                    userTypeInfo.AddMemberName("Accent");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 259: //  Cortex.App.Pages.Personalize.Tree.PersonalizeTreeView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_259_PersonalizeTreeView);
                    userTypeInfo.AddMemberName("Tree");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 260: //  Cortex.App.Pages.Personalize.Tree.PersonalizeTreeViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_260_PersonalizeTreeViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 261: //  Cortex.App.Pages.Personalize.Account.VoiceAvatar
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_261_VoiceAvatar);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_261_VoiceAvatar);
                    userTypeInfo.AddMemberName("ArtFile");
                    userTypeInfo.AddMemberName("Initial");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 262: //  Cortex.App.Pages.Personalize.Account.SpokenLanguagesSection
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_262_SpokenLanguagesSection);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_262_SpokenLanguagesSection);
                    userTypeInfo.AddMemberName("Languages");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 263: //  Cortex.App.Pages.Personalize.Account.SpokenLanguagesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_263_SpokenLanguagesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 264: //  Cortex.App.Pages.Personalize.Account.SettingsStepSlider
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_264_SettingsStepSlider);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_264_SettingsStepSlider);
                    userTypeInfo.AddMemberName("Title");
                    userTypeInfo.AddMemberName("ItemsSource");
                    userTypeInfo.AddMemberName("SelectedItem");
                    userTypeInfo.AddMemberName("LowLabel");
                    userTypeInfo.AddMemberName("HighLabel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 265: //  Cortex.App.Pages.Personalize.LeafPages.VoiceLeaf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_265_VoiceLeaf);
                    userTypeInfo.AddMemberName("Page");
                    userTypeInfo.AddMemberName("Voice");
                    userTypeInfo.AddMemberName("Tools");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 266: //  Cortex.App.Pages.Personalize.Account.VoiceStyleViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_266_VoiceStyleViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 267: //  Cortex.App.Pages.Personalize.LeafPages.PersonalizeRingAvatar
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_267_PersonalizeRingAvatar);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_267_PersonalizeRingAvatar);
                    userTypeInfo.AddMemberName("Diameter");
                    userTypeInfo.AddMemberName("Progress");
                    userTypeInfo.AddMemberName("Initials");
                    userTypeInfo.AddMemberName("PhotoUrl");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 268: //  Cortex.App.Pages.Personalize.LeafPages.YouLeaf
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_268_YouLeaf);
                    userTypeInfo.AddMemberName("Page");
                    userTypeInfo.AddMemberName("Account");
                    userTypeInfo.AddMemberName("Preferences");
                    userTypeInfo.AddMemberName("Notifications");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 269: //  Cortex.App.Pages.Personalize.Tree.PersonalizeTreeAccountRow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_269_PersonalizeTreeAccountRow);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 270: //  Cortex.App.Pages.Personalize.Preferences.PreferencesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_270_PreferencesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 271: //  Cortex.App.Pages.Personalize.Connect.NotificationsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_271_NotificationsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 272: //  Cortex.App.Pages.Personalize.Mcp.WpfExpander
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_272_WpfExpander);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_272_WpfExpander);
                    userTypeInfo.SetContentPropertyName("Cortex.App.Pages.Personalize.Mcp.WpfExpander.Body");
                    userTypeInfo.AddMemberName("Body");
                    userTypeInfo.AddMemberName("Header");
                    userTypeInfo.AddMemberName("IsExpanded");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 273: //  Cortex.App.Pages.Personalize.Mcp.WpfExpander.header
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 274: //  Cortex.App.Pages.Personalize.Mcp.WpfExpander.body
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 275: //  Cortex.App.Pages.Personalize.Connect.McpConnectionsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_275_McpConnectionsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 276: //  Cortex.App.Pages.Personalize.Connect.McpConnectionsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_276_McpConnectionsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 277: //  Cortex.App.Pages.Personalize.Connect.NotificationsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_277_NotificationsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 278: //  Cortex.App.Pages.Personalize.Connect.SmsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_278_SmsView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 279: //  Cortex.App.Pages.Personalize.Connect.SmsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_279_SmsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 280: //  Cortex.App.Pages.Personalize.PersonalizeView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_280_PersonalizeView);
                    userTypeInfo.AddMemberName("Hub");
                    userTypeInfo.AddMemberName("Rail");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 281: //  Cortex.App.Pages.Personalize.PersonalizeHubViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_281_PersonalizeHubViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 282: //  Cortex.App.Pages.Personalize.Preferences.PreferencesView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_282_PreferencesView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 283: //  Cortex.App.Pages.Personalize.Connect.PrivacyView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_283_PrivacyView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 284: //  Cortex.App.Pages.Personalize.Connect.PrivacyViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_284_PrivacyViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 285: //  Cortex.App.Pages.Personalize.Connect.RoutinesView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_285_RoutinesView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 286: //  Cortex.App.Pages.Personalize.Connect.RoutinesViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_286_RoutinesViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 287: //  Cortex.App.Pages.Personalize.Connect.ServerView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_287_ServerView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 288: //  Cortex.App.Pages.Personalize.Connect.ServerViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_288_ServerViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 289: //  Cortex.App.Pages.Personalize.Account.SettingsIndexView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_289_SettingsIndexView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 290: //  Cortex.App.Pages.Personalize.Account.VoiceStyleView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_290_VoiceStyleView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 291: //  Cortex.App.Pages.Recent.CallCard
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_291_CallCard);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_291_CallCard);
                    userTypeInfo.AddMemberName("Call");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 292: //  Cortex.App.Pages.Recent.CallRow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_292_CallRow);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 293: //  Cortex.App.Pages.Recent.AllCallsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_293_AllCallsView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("StudioActions");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 294: //  Cortex.App.Pages.Recent.AllCallsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_294_AllCallsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 295: //  Cortex.App.Pages.Recent.CallDetailView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_295_CallDetailView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("StudioActions");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 296: //  Cortex.App.Pages.Recent.CallDetailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_296_CallDetailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 297: //  Cortex.App.Pages.Recent.MarkdownView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_297_MarkdownView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_297_MarkdownView);
                    userTypeInfo.AddMemberName("Markdown");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 298: //  Cortex.App.Pages.Recent.JobDetailView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_298_JobDetailView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 299: //  Cortex.App.Pages.Recent.JobDetailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_299_JobDetailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 300: //  Cortex.App.Pages.Recent.RecentCard
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_300_RecentCard);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_300_RecentCard);
                    userTypeInfo.AddMemberName("Row");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 301: //  Cortex.App.Pages.Recent.RecentFeedTemplates
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.DataTemplateSelector"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_301_RecentFeedTemplates);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_301_RecentFeedTemplates);
                    userTypeInfo.AddMemberName("Header");
                    userTypeInfo.AddMemberName("Footer");
                    userTypeInfo.AddMemberName("Row");
                    userTypeInfo.AddMemberName("Approval");
                    userTypeInfo.AddMemberName("StudioHeader");
                    userTypeInfo.AddMemberName("StudioRow");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 302: //  Cortex.App.Pages.Recent.RecentView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_302_RecentView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("Rail");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 303: //  Cortex.App.Pages.Recent.RecentViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_303_RecentViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 304: //  Cortex.App.Pages.Search.SearchSectionTemplates
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.DataTemplateSelector"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_304_SearchSectionTemplates);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_304_SearchSectionTemplates);
                    userTypeInfo.AddMemberName("Settings");
                    userTypeInfo.AddMemberName("Calls");
                    userTypeInfo.AddMemberName("Conversations");
                    userTypeInfo.AddMemberName("Cards");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 305: //  Cortex.App.Pages.Search.SearchView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_305_SearchView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("Rail");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 306: //  Cortex.App.Pages.Search.GlobalSearchViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_306_GlobalSearchViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 307: //  Cortex.App.Pages.Server.RunHistoryView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_307_RunHistoryView);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_307_RunHistoryView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 308: //  Cortex.App.Pages.Server.RunHistoryViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_308_RunHistoryViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 309: //  Cortex.App.Pages.Server.OfflineSettingsView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_309_OfflineSettingsView);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("InTree");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 310: //  Cortex.App.Pages.Server.OfflineSettingsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Pages.Personalize.PersonalizeViewModel"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_310_OfflineSettingsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 311: //  Cortex.App.Shell.AccountDisc
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Grid"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_311_AccountDisc);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_311_AccountDisc);
                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 312: //  Cortex.App.Shell.AccountBubble
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_312_AccountBubble);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_312_AccountBubble);
                    userTypeInfo.AddMemberName("Shell");
                    userTypeInfo.AddMemberName("ContentHeight");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 313: //  Cortex.App.Shell.ShellViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_313_ShellViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 314: //  Cortex.App.Shell.Studio.DesktopControlPage
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_314_DesktopControlPage);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("InTree");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 315: //  Cortex.App.Shell.Studio.DesktopControlSettingsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_315_DesktopControlSettingsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 316: //  Cortex.App.Shell.Studio.DetailPage
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_316_DetailPage);
                    userTypeInfo.AddMemberName("Shell");
                    userTypeInfo.AddMemberName("Rail");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 317: //  Cortex.App.Shell.Studio.DictationSettingsPage
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_317_DictationSettingsPage);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 318: //  Cortex.App.Shell.Studio.DictationSettingsViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_318_DictationSettingsViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 319: //  Cortex.App.Shell.OfflineBanner
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_319_OfflineBanner);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_319_OfflineBanner);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 320: //  Cortex.App.Shell.OfflineBannerViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_320_OfflineBannerViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 321: //  Cortex.App.Shell.Studio.PastRunsPage
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_321_PastRunsPage);
                    userTypeInfo.AddMemberName("Rail");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 322: //  Cortex.App.Shell.Studio.Sidebar
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_322_Sidebar);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_322_Sidebar);
                    userTypeInfo.AddMemberName("Shell");
                    userTypeInfo.AddMemberName("DisplaysCollapsed");
                    userTypeInfo.AddMemberName("RailProgress");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 323: //  Cortex.App.Shell.UpdateBanner
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_323_UpdateBanner);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_323_UpdateBanner);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 324: //  Cortex.App.Shell.UpdateBannerViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_324_UpdateBannerViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 325: //  Cortex.App.Shell.ShellView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_325_ShellView);
                    userTypeInfo.AddMemberName("Shell");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 326: //  Cortex.App.Shell.Studio.SignInView
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_326_SignInView);
                    userTypeInfo.AddMemberName("ViewModel");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 327: //  Cortex.App.Shell.Studio.SignInViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_327_SignInViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 328: //  Cortex.App.Shell.Studio.StudioRail
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_328_StudioRail);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_328_StudioRail);
                    userTypeInfo.AddMemberName("Shell");
                    userTypeInfo.AddMemberName("Rail");
                    userTypeInfo.AddMemberName("AccountRowGlyph");
                    userTypeInfo.AddMemberName("RailWidth");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 329: //  Cortex.App.Shell.Studio.StudioRailViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_329_StudioRailViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 330: //  Cortex.App.Shell.Studio.StudioTopBar
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_330_StudioTopBar);
                    userTypeInfo.AddMemberName("Bar");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 331: //  Cortex.App.Shell.Studio.StudioTopBarViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_331_StudioTopBarViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 332: //  Cortex.App.TaskSheetWindow
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));

                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_332_TaskSheetWindow);
                    userTypeInfo.AddMemberName("ViewModel");
                    userTypeInfo.AddMemberName("ContentHeight");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 333: //  Cortex.App.TaskSheetViewModel
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Cortex.App.Shared.ObservableObject"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_333_TaskSheetViewModel);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 334: //  Cortex.App.Theme.FadeLayer
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_334_FadeLayer);
                    userTypeInfo.AddMemberName("Part");
                    userTypeInfo.AddMemberName("Opacity");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 335: //  Cortex.App.Theme.FadePart
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_335_FadePart);
                    userTypeInfo.AddEnumValue("None", Cortex.App.Theme.FadePart.None);
                    userTypeInfo.AddEnumValue("Fill", Cortex.App.Theme.FadePart.Fill);
                    userTypeInfo.AddEnumValue("Ink", Cortex.App.Theme.FadePart.Ink);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 336: //  Cortex.App.Theme.FadeLayer.FadePypedNames
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 337: //  Cortex.App.Theme.Spin
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_337_Spin);
                    userTypeInfo.AddMemberName("Forever");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 338: //  Microsoft.UI.Xaml.Media.Animation.Timeline
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 339: //  Microsoft.UI.Xaml.DependencyObjectCollection.FadeValueTypes
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 340: //  System.Byte
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_340_Byte);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;

                case 341: //  Microsoft.UI.Xaml.CornerRadius
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_341_CornerRadius);
                    userTypeInfo.AddMemberName("TopLeft");
                    userTypeInfo.AddMemberName("TopRight");
                    userTypeInfo.AddMemberName("BottomRight");
                    userTypeInfo.AddMemberName("BottomLeft");
                    xamlType = userTypeInfo;
                }
                break;

                case 342: //  Cortex.App.Island.IslandPillWords
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_342_IslandPillWords);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_342_IslandPillWords);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 343: //  Microsoft.UI.Xaml.DependencyObjectCollection.IslandPillValueTypes
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 344: //  Microsoft.UI.Xaml.Media.SolidColorBrush
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 345: //  Microsoft.UI.Xaml.Media.GradientBrush
                {
                    xamlType = new XamlSystemBaseType(typeName, userType);
                }
                break;

                case 346: //  Microsoft.UI.Xaml.Thickness
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_346_Thickness);
                    userTypeInfo.AddMemberName("Left");
                    userTypeInfo.AddMemberName("Top");
                    userTypeInfo.AddMemberName("Right");
                    userTypeInfo.AddMemberName("Bottom");
                    xamlType = userTypeInfo;
                }
                break;

                case 347: //  Microsoft.UI.Text.FontWeight
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_347_FontWeight);
                    xamlType = userTypeInfo;
                }
                break;

                case 348: //  Microsoft.UI.Xaml.GridLength
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_348_GridLength);
                    userTypeInfo.AddMemberName("Value");
                    userTypeInfo.AddMemberName("GridUnitType");
                    userTypeInfo.AddMemberName("IsAbsolute");
                    userTypeInfo.AddMemberName("IsAuto");
                    userTypeInfo.AddMemberName("IsStar");
                    xamlType = userTypeInfo;
                }
                break;

                case 349: //  Microsoft.UI.Xaml.GridUnitType
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_349_GridUnitType);
                    userTypeInfo.AddEnumValue("Auto", Microsoft.UI.Xaml.GridUnitType.Auto);
                    userTypeInfo.AddEnumValue("Pixel", Microsoft.UI.Xaml.GridUnitType.Pixel);
                    userTypeInfo.AddEnumValue("Star", Microsoft.UI.Xaml.GridUnitType.Star);
                    xamlType = userTypeInfo;
                }
                break;

                case 350: //  Cortex.App.Shell.StudioCapitals
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_350_StudioCapitals);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_350_StudioCapitals);

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 351: //  Cortex.App.Shell.StudioPillLabels
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.DataTemplateSelector"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_351_StudioPillLabels);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_351_StudioPillLabels);
                    userTypeInfo.AddMemberName("Words");

                    userTypeInfo.SetIsLocalType();
                    xamlType = userTypeInfo;
                }
                break;

                case 352: //  Microsoft.UI.Xaml.Controls.TreeViewNode
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));

                    userTypeInfo.Activator = 
                        new Activator(Activate_352_TreeViewNode);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_352_TreeViewNode);
                    userTypeInfo.AddMemberName("Children");
                    userTypeInfo.AddMemberName("Content");
                    userTypeInfo.AddMemberName("Depth");
                    userTypeInfo.AddMemberName("HasChildren");
                    userTypeInfo.AddMemberName("HasUnrealizedChildren");
                    userTypeInfo.AddMemberName("IsExpanded");
                    userTypeInfo.AddMemberName("Parent");

                    userTypeInfo.SetIsBindable();
                    xamlType = userTypeInfo;
                }
                break;

                case 353: //  System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>
                {
                    XamlUserType userTypeInfo = 
                        new XamlUserType(this, typeName, userType, null);
                    userTypeInfo.StaticInitializer =
                        new StaticInitializer(StaticInitializer_353_IList);
                    userTypeInfo.CollectionAdd =
                        new AddToCollection(VectorAdd_353_IList);
                    userTypeInfo.SetIsReturnTypeStub();
                    xamlType = userTypeInfo;
                }
                break;
            }
            return xamlType;
        }
    }
}

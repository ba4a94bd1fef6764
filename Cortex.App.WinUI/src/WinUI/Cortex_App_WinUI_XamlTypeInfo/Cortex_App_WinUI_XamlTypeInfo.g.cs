#pragma warning disable 1591

namespace Cortex.App.WinUI.Cortex_App_WinUI_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal partial class XamlTypeInfoProvider
    {
        private void StaticInitializer_245_AppsLeaf()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.AppsLeaf).TypeHandle);
        }

        private void StaticInitializer_246_AppsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Apps.AppsViewModel).TypeHandle);
        }

        private void StaticInitializer_247_AudioDevicesPanel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.AudioDevicesPanel).TypeHandle);
        }

        private void StaticInitializer_248_AudioDevicesViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shared.Audio.AudioDevicesViewModel).TypeHandle);
        }

        private void StaticInitializer_249_DeveloperLeaf()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.DeveloperLeaf).TypeHandle);
        }

        private void StaticInitializer_250_SpeechServerSetupViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Settings.SpeechServerSetupViewModel).TypeHandle);
        }

        private void StaticInitializer_251_PersonalizeTreeBadge()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.PersonalizeTreeBadge).TypeHandle);
        }

        private void StaticInitializer_252_TextureCrop()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Tree.TextureCrop).TypeHandle);
        }

        private void StaticInitializer_253_StudioBreadcrumb()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.StudioBreadcrumb).TypeHandle);
        }

        private void StaticInitializer_254_LeafPageView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.LeafPageView).TypeHandle);
        }

        private void StaticInitializer_255_NextStepRow()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.NextStepRow).TypeHandle);
        }

        private void StaticInitializer_256_PersonalizeNextStepViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.NextStep.PersonalizeNextStepViewModel).TypeHandle);
        }

        private void StaticInitializer_257_AmbientCard()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.AmbientCard).TypeHandle);
        }

        private void StaticInitializer_258_RebrandAccentedSymbol()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.RebrandAccentedSymbol).TypeHandle);
        }

        private void StaticInitializer_259_PersonalizeTreeView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.PersonalizeTreeView).TypeHandle);
        }

        private void StaticInitializer_260_PersonalizeTreeViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Tree.PersonalizeTreeViewModel).TypeHandle);
        }

        private void StaticInitializer_261_VoiceAvatar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.VoiceAvatar).TypeHandle);
        }

        private void StaticInitializer_262_SpokenLanguagesSection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.VoiceStyle.SpokenLanguagesSection).TypeHandle);
        }

        private void StaticInitializer_263_SpokenLanguagesViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.VoiceStyle.SpokenLanguagesViewModel).TypeHandle);
        }

        private void StaticInitializer_264_SettingsStepSlider()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.SettingsStepSlider).TypeHandle);
        }

        private void StaticInitializer_265_VoiceLeaf()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.VoiceLeaf).TypeHandle);
        }

        private void StaticInitializer_266_VoiceStyleViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleViewModel).TypeHandle);
        }

        private void StaticInitializer_267_PersonalizeRingAvatar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.PersonalizeRingAvatar).TypeHandle);
        }

        private void StaticInitializer_268_YouLeaf()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Leaves.YouLeaf).TypeHandle);
        }

        private void StaticInitializer_269_PersonalizeTreeAccountRow()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Tree.PersonalizeTreeAccountRow).TypeHandle);
        }

        private void StaticInitializer_270_PreferencesViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Preferences.PreferencesViewModel).TypeHandle);
        }

        private void StaticInitializer_271_NotificationsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Notifications.NotificationsViewModel).TypeHandle);
        }

        private void StaticInitializer_272_WpfExpander()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Mcp.WpfExpander).TypeHandle);
        }

        private void StaticInitializer_275_McpConnectionsView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Mcp.McpConnectionsView).TypeHandle);
        }

        private void StaticInitializer_276_McpConnectionsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Mcp.McpConnectionsViewModel).TypeHandle);
        }

        private void StaticInitializer_277_NotificationsView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Notifications.NotificationsView).TypeHandle);
        }

        private void StaticInitializer_278_SmsView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Notifications.SmsView).TypeHandle);
        }

        private void StaticInitializer_279_SmsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Notifications.SmsViewModel).TypeHandle);
        }

        private void StaticInitializer_280_PersonalizeView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.PersonalizeView).TypeHandle);
        }

        private void StaticInitializer_281_PersonalizeHubViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.PersonalizeHubViewModel).TypeHandle);
        }

        private void StaticInitializer_282_PreferencesView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Preferences.PreferencesView).TypeHandle);
        }

        private void StaticInitializer_283_PrivacyView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Privacy.PrivacyView).TypeHandle);
        }

        private void StaticInitializer_284_PrivacyViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Privacy.PrivacyViewModel).TypeHandle);
        }

        private void StaticInitializer_285_RoutinesView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Routines.RoutinesView).TypeHandle);
        }

        private void StaticInitializer_286_RoutinesViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Routines.RoutinesViewModel).TypeHandle);
        }

        private void StaticInitializer_287_ServerView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Server.ServerView).TypeHandle);
        }

        private void StaticInitializer_288_ServerViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.Server.ServerViewModel).TypeHandle);
        }

        private void StaticInitializer_289_SettingsIndexView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.SettingsIndexView).TypeHandle);
        }

        private void StaticInitializer_290_VoiceStyleView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Personalize.VoiceStyle.VoiceStyleView).TypeHandle);
        }

        private void StaticInitializer_291_CallCard()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.CallCard).TypeHandle);
        }

        private void StaticInitializer_292_CallRow()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Home.CallRow).TypeHandle);
        }

        private void StaticInitializer_293_AllCallsView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.AllCallsView).TypeHandle);
        }

        private void StaticInitializer_294_AllCallsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.AllCallsViewModel).TypeHandle);
        }

        private void StaticInitializer_295_CallDetailView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.CallDetailView).TypeHandle);
        }

        private void StaticInitializer_296_CallDetailViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.CallDetailViewModel).TypeHandle);
        }

        private void StaticInitializer_297_MarkdownView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.MarkdownView).TypeHandle);
        }

        private void StaticInitializer_298_JobDetailView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.JobDetailView).TypeHandle);
        }

        private void StaticInitializer_299_JobDetailViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.JobDetailViewModel).TypeHandle);
        }

        private void StaticInitializer_300_RecentCard()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.RecentCard).TypeHandle);
        }

        private void StaticInitializer_301_RecentFeedTemplates()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.RecentFeedTemplates).TypeHandle);
        }

        private void StaticInitializer_302_RecentView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.RecentView).TypeHandle);
        }

        private void StaticInitializer_303_RecentViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Recent.RecentViewModel).TypeHandle);
        }

        private void StaticInitializer_304_SearchSectionTemplates()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Search.SearchSectionTemplates).TypeHandle);
        }

        private void StaticInitializer_305_SearchView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Search.SearchView).TypeHandle);
        }

        private void StaticInitializer_306_GlobalSearchViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Pages.Search.GlobalSearchViewModel).TypeHandle);
        }

        private void StaticInitializer_307_RunHistoryView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.RunHistory.RunHistoryView).TypeHandle);
        }

        private void StaticInitializer_308_RunHistoryViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.RunHistory.RunHistoryViewModel).TypeHandle);
        }

        private void StaticInitializer_309_OfflineSettingsView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Settings.OfflineSettingsView).TypeHandle);
        }

        private void StaticInitializer_310_OfflineSettingsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Settings.OfflineSettingsViewModel).TypeHandle);
        }

        private void StaticInitializer_311_AccountDisc()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.AccountDisc).TypeHandle);
        }

        private void StaticInitializer_312_AccountBubble()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.AccountBubble).TypeHandle);
        }

        private void StaticInitializer_313_ShellViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.ViewModels.ShellViewModel).TypeHandle);
        }

        private void StaticInitializer_314_DesktopControlPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.DesktopControlPage).TypeHandle);
        }

        private void StaticInitializer_315_DesktopControlSettingsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Settings.DesktopControlSettingsViewModel).TypeHandle);
        }

        private void StaticInitializer_316_DetailPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.DetailPage).TypeHandle);
        }

        private void StaticInitializer_317_DictationSettingsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.DictationSettingsPage).TypeHandle);
        }

        private void StaticInitializer_318_DictationSettingsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Settings.DictationSettingsViewModel).TypeHandle);
        }

        private void StaticInitializer_319_OfflineBanner()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.OfflineBanner).TypeHandle);
        }

        private void StaticInitializer_320_OfflineBannerViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Settings.OfflineBannerViewModel).TypeHandle);
        }

        private void StaticInitializer_321_PastRunsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.PastRunsPage).TypeHandle);
        }

        private void StaticInitializer_322_Sidebar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.Sidebar).TypeHandle);
        }

        private void StaticInitializer_323_UpdateBanner()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.UpdateBanner).TypeHandle);
        }

        private void StaticInitializer_324_UpdateBannerViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.UpdateBannerViewModel).TypeHandle);
        }

        private void StaticInitializer_325_ShellView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.ShellView).TypeHandle);
        }

        private void StaticInitializer_326_SignInView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.SignInView).TypeHandle);
        }

        private void StaticInitializer_327_SignInViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.ViewModels.SignInViewModel).TypeHandle);
        }

        private void StaticInitializer_328_StudioRail()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.StudioRail).TypeHandle);
        }

        private void StaticInitializer_329_StudioRailViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.Studio.StudioRailViewModel).TypeHandle);
        }

        private void StaticInitializer_330_StudioTopBar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.StudioTopBar).TypeHandle);
        }

        private void StaticInitializer_331_StudioTopBarViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Shell.Studio.StudioTopBarViewModel).TypeHandle);
        }

        private void StaticInitializer_332_TaskSheetWindow()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.TaskSheet.TaskSheetWindow).TypeHandle);
        }

        private void StaticInitializer_333_TaskSheetViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.TaskSheet.TaskSheetViewModel).TypeHandle);
        }

        private void StaticInitializer_334_FadeLayer()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.FadeLayer).TypeHandle);
        }

        private void StaticInitializer_335_FadePart()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.FadePart).TypeHandle);
        }

        private void StaticInitializer_337_Spin()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.Spin).TypeHandle);
        }

        private void StaticInitializer_340_Byte()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(byte).TypeHandle);
        }

        private void StaticInitializer_341_CornerRadius()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.CornerRadius).TypeHandle);
        }

        private void StaticInitializer_342_IslandPillWords()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.IslandPillWords).TypeHandle);
        }

        private void StaticInitializer_346_Thickness()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Thickness).TypeHandle);
        }

        private void StaticInitializer_347_FontWeight()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Windows.UI.Text.FontWeight).TypeHandle);
        }

        private void StaticInitializer_348_GridLength()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.GridLength).TypeHandle);
        }

        private void StaticInitializer_349_GridUnitType()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.GridUnitType).TypeHandle);
        }

        private void StaticInitializer_350_StudioCapitals()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.StudioCapitals).TypeHandle);
        }

        private void StaticInitializer_351_StudioPillLabels()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Cortex.App.Theme.StudioPillLabels).TypeHandle);
        }

        private void StaticInitializer_352_TreeViewNode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode).TypeHandle);
        }

        private void StaticInitializer_353_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>).TypeHandle);
        }
        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object,object> that = (global::System.Collections.Generic.IDictionary<object,object>)instance;
            var typedKey = (object)key;
            var typedItem = (object)item;
            that.Add(typedKey, typedItem);
        }
        private void MapAdd_88_ThemeDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object,object> that = (global::System.Collections.Generic.IDictionary<object,object>)instance;
            var typedKey = (object)key;
            var typedItem = (object)item;
            that.Add(typedKey, typedItem);
        }
        private void VectorAdd_353_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode> that = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance;
            var typedItem = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)item;
            that.Add(typedItem);
        }
    }
}

#pragma warning restore 1591

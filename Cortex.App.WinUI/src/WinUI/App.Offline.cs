/*
 * Assembles the offline settings page's view model from the built app services and the shell. For
 * the speech server, download, camera models, voice runtime and photo booth bundle, it prefers a
 * store staged by a screens run through the static Shown, Store and Bundle members, and otherwise
 * falls back to the built service. Local functions give the view model its callbacks: opening a
 * URI, reading the work-offline toggle, and starting a photo booth event. The pages field is read
 * immediately, so it must already be set. desktopControlSettings is read only when the lambda
 * runs.
 */
using System.Net.NetworkInformation;
using Cortex.App.Composition;
using Cortex.App.DemoMode;
using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Voice.LocalAgent;

namespace Cortex.App.WinUI;

/// <summary>The Personalize hub's offline page, over the program's stores, or the ones a screens run stages.</summary>
public partial class App
{
    private OfflineSettingsViewModel OfflinePage(AppServices built, ShellViewModel shell, Action<Action> marshal)
    {
        void Open(string uri) => built.Features.Browser.Open(new Uri(uri));
        bool Wanted() => built.WorkOffline.IsOn;
        // Precedence is the staged server screen, then the download screen's store, then the built
        // server.
        var server = SpeechServerScreens.Shown ?? SpeechServerDownloadScreens.Store ?? built.SpeechServer;
        // No download view model is made when a server screen is staged. Otherwise the staged
        // download is used, or else the built one.
        var download = SpeechServerScreens.Shown is null ? SpeechServerDownloadScreens.Shown ?? built.SpeechServerDownload : null;
        var camera = PhotoBoothModelsScreens.Shown;
        // Assigned in the object initializer below. It is set before the page can call StartEvent.
        PhotoBoothEventSettingsViewModel? boothRow = null;
        // Started from the page, a refusal is shown on the page as well as in the shell.
        void StartEvent()
        {
            // The handler is attached only for the duration of Start and removed in finally. Only
            // refusals raised during that call reach the row.
            var booth = pages!.PhotoBoothEvent;
            void Refused(string why, long remaining) => boothRow!.Refusal = PhotoBoothEventText.DidntStart(remaining);
            booth.Refused += Refused;
            try { booth.Start("settings"); }
            finally { booth.Refused -= Refused; }
        }
        // serverSetup is null when no server is available, and its download part is null when
        // there is no download.
        return new OfflineSettingsViewModel(() => desktopControlSettings!, marshal,
            probe: built.CheckLocalSpeechAsync,
            userSettings: built.Features.UserSettings,
            voices: built.OfflineVoices,
            translatesInto: () => built.ReadModes().TranslateInto,
            openUri: Open,
            model: new OfflineModelViewModel(built.OfflineModel, marshal),
            meetingUploads: built.LocalMeetingUploadChoices,
            signedInAs: () => built.Auth.CurrentUserId,
            uploadMeetings: built.UploadLocalMeetings,
            openDesktopControl: () => shell.Destination = ShellDestination.DesktopControl,
            speechServerChanged: () => _ = built.SpeechServerIfMade?.RefreshAsync(),
            windowForward: shell.WindowForward,
            checkTalk: ct => new LocalAgentCheck(built.Http).RunAsync(built.NextCallAI.DirectAgentUrl, ct: ct),
            coding: new OfflineCodingHost(() => built.CodingModelReady, () => built.CodingFolder, built.ShowCodingFolder),
            serverSetup: server is null ? null : new SpeechServerSetupViewModel(server, marshal, Open,
                download is null ? null : new SpeechServerDownloadViewModel(download, server, () => built.Auth.IsSignedIn, marshal), Wanted),
            runtime: new VoiceRuntimeViewModel(VoiceRuntimeScreens.Shown ?? built.VoiceRuntime, marshal, Wanted))
        {
            DemoMode = new DemoModeSettingsViewModel(pages!.DemoMode),
            PhotoBoothEvent = boothRow = new PhotoBoothEventSettingsViewModel(built.KeyValues, StartEvent),
            VisionSupport = new VisionSupportViewModel(camera ?? built.PhotoBoothDownloads, NetworkInterface.GetIsNetworkAvailable,
                () => camera is null ? built.GetPhotoBoothModelsAsync() : camera.GetAsync(default),
                () => built.PhotoBoothModelsInUse, marshal, async () => await built.PhotoBoothUnfitAsync()),
            PhotoBoothBundle = PhotoBoothModelsScreens.Bundle ?? (camera is null ? built.PhotoBoothBundle : null),
        };
    }
}

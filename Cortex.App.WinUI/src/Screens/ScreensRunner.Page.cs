using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;

using Windows.Graphics;

using Cortex.App.PhotoBooth;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.App.Shell.Tour;
using Cortex.App.TaskSheet;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.Core.Appearance;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Screens;

namespace Cortex.App.Screens;

public sealed partial class ScreensRunner
{
    /// <summary>The error for an "interact" shot on a page the mouse sweep does not cover.</summary>
    private static string NoSweep(string kind) =>
        $"\"interact\" moves the mouse across main-window pages only, not '{kind}'";

    /// <summary>
    /// An island id ending in this suffix, at the top edge, holds the switcher open. The suffix is
    /// stripped before the state is looked up.
    /// </summary>
    private const string SwitcherSuffix = "-switcher";

    /// <summary>The WM_GETMINMAXINFO message.</summary>
    private const uint WmGetMinMaxInfo = 0x0024;

    /// <summary>The offset of MINMAXINFO's ptMaxTrackSize.</summary>
    private const int MaxTrackSizeOffset = 32;

    /// <summary>
    /// Draws the Root in the theme a shot names, so one pass carries both the light and dark shots of
    /// each page.
    /// </summary>
    /// <remarks>
    /// An app setting, not a window setting: while the app follows the system theme, the system mirror
    /// is pinned instead of the choice being changed.
    /// </remarks>
    private async Task DrawInAsync(AppTheme theme)
    {
        // If the theme is already in effect, return at once. Otherwise the wait below would spin
        // the full five seconds for a root that never changes.
        var store = AppearanceManager.Store;
        if (theme == store.Effective) return;
        var before = this.Root;
        // In System mode, the mirror is pinned and the user's selection stays System.
        if (store.Selected == AppTheme.System)
            AppearanceManager.SetFixedSystemDark(theme == AppTheme.Dark);
        else store.Select(theme);
        // The new root replaces the old one asynchronously; wait for that replace and a loaded,
        // rasterizable root, up to five seconds.
        for (var waited = 0;
             (ReferenceEquals(this.Root, before) || this.Root.XamlRoot == null || !this.Root.IsLoaded)
             && waited < 50;
             waited++)
            await Task.Delay(100);
    }

    /// <summary>
    /// Lands on a shot's page: sign-in goes back to the blank front door; everything else takes the
    /// shell to its route the way a real "See all" or a search would.
    /// </summary>
    private async Task<string?> ShowPageAsync(ScreenPage target)
    {
        // Call and notes states return here, before the call is hidden. They manage the call
        // themselves.
        if (target.Kind == "call-state")
        {
            return this.calls == null ? "this run has no scripted call" : await CallScreens.ShowAsync(target.Id, this.shell, this.calls);
        }

        if (target.Kind == "notes-state")
        {
            return this.notes == null ? "this run has no scripted note"
                : await NotesScreens.ShowAsync(target.Id, this.shell, this.notes, this.services.KeyValues);
        }

        // Any other page hides a shown call first.
        await CallScreens.HideAsync(this.shell);
        // Computed for every kind and null for all but mode-tours. The pages are told on every
        // shot, not only tour shots.
        var tour = target.Kind == "mode-tours" ? ModeTourScreens.For(target.Id) : null;
        this.pages?.ShowGuidedToursForScreens(tour);
        if (target.Kind == "demo-front")
        {
            return this.pages == null ? "this run has no demo mode" : DemoFrontScreens.Show(target.Id, this.shell, this.pages);
        }
        if (target.Kind == "mode-tours")
        {
            // An unknown tour id is reported before a missing Modes & Tours, so the manifest error
            // shows first.
            if (tour == null) return ModeTourScreens.Unknown(target.Id);
            if (this.pages == null) return "this run has no Modes & Tours";
            CallScreens.StepSignInAside(this.shell);
            // The tour card sits on the modes section of Personalize.
            return this.Open(new ScreenPage("personalize", "modes"));
        }
        // Each Show returns an error or null. Null passes on to a check that the WinUI port has
        // the page the state shows on.
        if (target.Kind == "note-sample") return NoteScreens.Show(target.Id, this.shell) ?? this.Ported(ShellDestination.Detail);
        if (target.Kind == "modes") return ModesScreens.Show(target.Id, this.shell) ?? this.Ported(ShellDestination.Home);
        if (target.Kind == "modes-coding")
        {
            return this.calls == null
                ? "this run has no scripted call"
                : ModesCodingScreens.Show(target.Id, this.shell, this.calls) ?? this.Open(new ScreenPage("personalize", "modes"));
        }
        if (target.Kind == "studio-tour") return StudioTourScreens.Show(target.Id, this.shell);
        if (target.Kind == "photo-booth-event")
        {
            if (target.Id != "settings")
                return $"unknown photo booth event state '{target.Id}' (settings)";
            // An Offline page that did not open ends the shot before any scrolling.
            var fault = this.Open(new ScreenPage("personalize", "offline"));
            if (fault != null) return fault;
            // Give the offline page's rows a beat to settle before looking.
            await Task.Delay(Settle);
            return PhotoBoothScreens.BringIntoView(this.Root, "offline.booth_event.panel")
                ? null : "the photo booth event panel isn't on the Offline page";
        }
        if (target.Kind == "offline-model")
            return OfflineModelScreens.Show(target.Id, this.services.OfflineModel) ?? this.Open(new ScreenPage("personalize", "offline"));
        if (target.Kind == "speech-server")
            return SpeechServerScreens.Show(target.Id, this.shell.Personalize) ?? this.Open(new ScreenPage("personalize", "offline"));
        if (target.Kind == "speech-server-download")
            return SpeechServerDownloadScreens.Show(target.Id, this.shell.Personalize) ?? this.Open(new ScreenPage("personalize", "offline"));
        if (target.Kind == "photo-booth-models")
        {
            if (target.Id == "event-refused")
            {
                this.shell.EventRefusedLine = PhotoBoothEventText.DidntStart(PhotoBoothModelsScreens.Total);
                return this.Ported(ShellDestination.Home);
            }
            // The related offline model state is shown first, then the picker's own state.
            var state = PhotoBoothModelsScreens.ModelState(target.Id);
            if (state != null && OfflineModelScreens.Show(state, this.services.OfflineModel) is { } problem)
                return problem;
            if (PhotoBoothModelsScreens.Show(target.Id, this.shell.Personalize) is { } fault)
                return fault;
            // Ids with a model state scroll to readiness. The rest scroll to the Vision support
            // row.
            if (PhotoBoothModelsScreens.ModelState(target.Id) != null)
            {
                var stacked = this.Open(new ScreenPage("personalize", "offline"));
                if (stacked != null) return stacked;
                // Give the offline page's rows a beat to settle before looking.
                await Task.Delay(Settle);
                return PhotoBoothScreens.BringIntoView(this.Root, "offline.readiness")
                    ? null : "Work offline's readiness isn't on the Offline page";
            }
            var shown = this.Open(new ScreenPage("personalize", "offline"));
            if (shown != null) return shown;
            await Task.Delay(Settle);
            return PhotoBoothScreens.BringIntoView(this.Root, "offline.booth_models.status")
                ? null : "the Vision support row isn't on the Offline page";
        }
        if (target.Kind == "voice-runtime")
            return VoiceRuntimeScreens.Show(target.Id, this.shell.Personalize) ?? this.Open(new ScreenPage("personalize", "offline"));
        if (target.Kind == "local-mcp")
        {
            var fault = this.Open(new ScreenPage("personalize", "mcp-connections"));
            // The MCP state is applied only after the page opened, and on the root as it stands
            // then.
            return fault == null ? await LocalMcpScreens.ShowAsync(target.Id, this.Root) : fault;
        }
        if (target.Kind == "offline")
        {
            // An offline state needs the scripted call session.
            return this.calls == null ? "this run has no scripted call" : OfflineScreens.Show(target.Id, this.shell, this.calls, this.services.Features.Calls) ?? this.Ported(ShellDestination.Home);
        }

        // Everything else goes through Open, which rejects any kind not in PageKinds.
        return this.Open(target);
    }

    private async Task ResizeAsync(int width, int height, double scale)
    {
        // The same dip-to-pixel conversion and half-second wait as the pass loop.
        this.window.AppWindow.ResizeClient(new SizeInt32((int)Math.Round(width * scale), (int)Math.Round(height * scale)));
        await Task.Delay(500);
    }

    /// <summary>Raises the window's maximum tracking size to 16000x16000, so a shot may exceed the screen.</summary>
    private static IntPtr? Uncapped(uint message, IntPtr wParam, IntPtr lParam)
    {
        // Other messages return null.
        if (message != WmGetMinMaxInfo) return null;
        // MINMAXINFO holds five 8-byte POINTs. ptMaxTrackSize is the fifth, at 4 × 8 = 32, with x
        // there and y 4 bytes later.
        System.Runtime.InteropServices.Marshal.WriteInt32(lParam, MaxTrackSizeOffset, 16000);
        System.Runtime.InteropServices.Marshal.WriteInt32(lParam, MaxTrackSizeOffset + sizeof(int), 16000);
        // Zero is the reply for a processed WM_GETMINMAXINFO.
        return (IntPtr)0;
    }

    private async Task<string?> SignInAsync()
    {
        // Having no credentials is not an error. Every shot proceeds signed out.
        if (!this.options.HasCredentials)
        {
            this.log("[screens] no CI account in the environment; shooting signed out");
            return null;
        }

        // A failure in either step is logged and returned as text, never thrown, so the pass goes
        // on signed out.
        try
        {
            var tokens = await this.services.EmailAuth.SignInAsync(this.options.Email!, this.options.Password!);
            await this.services.Auth.CompleteSignInAsync(tokens);
            this.log("[screens] signed in with the CI account");
            await Task.Delay(SignedInSettle);
            return null;
        }
        catch (Exception err)
        {
            this.log("[screens] sign-in failed: " + err.Message);
            return "sign-in failed: " + err.Message;
        }
    }

    /// <summary>The pages the shell reaches by destination.</summary>
    private static readonly IReadOnlyDictionary<string, ShellDestination> Destinations =
        new Dictionary<string, ShellDestination>(StringComparer.Ordinal)
        {
            ["home"] = ShellDestination.Home,
            ["recent"] = ShellDestination.Recent,
            ["search"] = ShellDestination.Search,
            ["desktop-control"] = ShellDestination.DesktopControl,
            ["past-runs"] = ShellDestination.PastRuns,
        };

    /// <summary>Flat pages routed from the shell's NavigateTo — the ones the tests reach through "See all".</summary>
    private static readonly IReadOnlySet<string> RoutedKinds = new HashSet<string>(StringComparer.Ordinal)
    {
        "personalize", "personal", "connected-apps", "routines",
        "computer",
    };

    /// <summary>
    /// Every id the manifest may name. Derived rather than mirrored: a destination added to NavKinds or a
    /// fixture kind enters this set without a second list to drift from the first.
    /// </summary>
    private static readonly IReadOnlySet<string> PageKinds = Destinations.Keys
        .Concat(typeof(NavKinds).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(field => field.IsLiteral && field.FieldType == typeof(string))
            .Select(field => (string)field.GetRawConstantValue()!))
        .Append("sign-in").Append("call-state").Append("notes-state").Append("note-sample")
        .Append("modes").Append("offline-model").Append("speech-server").Append("speech-server-download")
        .Append("voice-runtime").Append("offline").Append("local-mcp").Append("mode-tours")
        .Append("modes-coding").Concat(ScreenFixtures.Kinds)
        .Where(kind => !ScreenPage.Refused.Contains(kind))
        .ToHashSet(StringComparer.Ordinal);

    /// <summary>Desktop Control's method row, per the choice a shot names.</summary>
    private static readonly IReadOnlyDictionary<string, string> MethodShots =
        new Dictionary<string, string>(StringComparer.Ordinal)
        {
            ["method"] = "Element index + live observer",
            ["vision"] = "Vision (UI-TARS, local)",
        };

    private string? Open(ScreenPage target)
    {
        // Checked first, so an unknown kind fails before any navigation.
        if (!PageKinds.Contains(target.Kind)) return "unknown page '" + target.Kind + "'";
        if (target.Kind == "sign-in")
        {
            // The sign-in door needs no navigation, only a check that it is showing.
            if (!this.shell.ShowsSignIn) return "the sign-in door only shows while signed out";
            return null;
        }
        if (target.Kind == "search")
            this.shell.Destination = ShellDestination.Search;
        // Every kind resets the query. Only search carries its id, and an absent id gives the
        // empty query.
        this.shell.SearchQuery = target.Kind == "search" ? target.Id ?? "" : "";
        if (Destinations.TryGetValue(target.Kind, out var destination))
        {
            this.shell.Destination = destination;
            return this.Ported(destination);
        }
        // Kept by reference, so a detail open that changes nothing can be told apart from one that
        // worked.
        var before = this.shell.Detail;
        this.shell.Open(new(target.Kind, target.Id));
        // Routed kinds are judged only by whether their destination has a page.
        if (RoutedKinds.Contains(target.Kind)) return this.Ported(this.shell.Destination);
        // A detail page requires an id this account may not carry, so a silent no-op is a shot of the
        // wrong page.
        if (this.shell.Destination != ShellDestination.Detail || ReferenceEquals(this.shell.Detail, before))
            return $"page '{target.Kind}{(target.Id == null ? "" : $":{target.Id}")}' did not open; " +
                   "a detail page needs an id that exists for the CI account";
        return this.Ported(ShellDestination.Detail);
    }

    /// <summary>
    /// Chooses one of the Desktop Control page's methods and hands back how to undo the choice.
    /// </summary>
    private async Task<(Action? Undo, string? Error)> ChooseMethodAsync(string title)
    {
        DesktopControlSettingsViewModel? viewModel = null;
        // Polls up to 50 × 100 ms for the page to exist and show its method row.
        for (var waited = 0; viewModel == null && waited < 50; waited += 1)
        {
            if (this.page(ShellDestination.DesktopControl) is DesktopControlPage { ViewModel: { ShowsMethod: true } } settings)
                viewModel = settings.ViewModel;
            else await Task.Delay(100);
        }
        if (viewModel == null) return (null, "the Desktop Control page has no method row");

        // Captured before the change. The undo puts back exactly this value, null included.
        var before = viewModel.MethodChoice;
        viewModel.MethodChoice = title;
        return (() => viewModel.MethodChoice = before, null);
    }

    /// <summary>
    /// Null means the page exists. Any other kind of check is left to the caller.
    /// </summary>
    private string? Ported(ShellDestination destination) =>
        this.page(destination) == null ? $"the WinUI port has no {destination} page yet" : null;

    /// <summary>Shoots one tour card state — the coach's card in isolation.</summary>
    private async Task<string?> ShootTourCardAsync(string? state, string path)
    {
        // A null or unknown state returns the list of accepted states.
        var store = TourCardScreens.StoreFor(state);
        if (store == null)
            return $"unknown tour card state '{state}' (dictation-hearing, dictation-typed, dictation-done, live-audio-done, talk-done, coding-done, dictation-key-off, talk-off, talk-start, coding-off, coding-start, photo-booth-start, live-audio-pick, dictation-hold, coding-change, talk-dropped, coding-dropped)";
        var coach = new TourCoachWindow(store);
        // The coach window is closed even when rendering throws.
        try
        {
            coach.PlaceDefault();
            coach.Show();
            await Task.Delay(Settle);
            // The grey backdrop makes the PNG opaque, and with a backdrop no audit is written.
            return await this.RenderAsync(coach.Card, path,
                backdrop: (0x80, 0x80, 0x80), growToPopups: false);
        }
        finally
        {
            coach.Close();
        }
    }

    /// <summary>Shoots one photo booth state in isolation — a fresh booth, its own scratch record.</summary>
    private async Task<string?> ShootPhotoBoothAsync(string? state, string path)
    {
        // A null state fails with the same list as an unknown one.
        if (state is null || !PhotoBoothScreens.States.Contains(state))
            return $"unknown photo booth state '{state}' ({string.Join(", ", PhotoBoothScreens.States)})";
        // A fresh scratch record per shot, so photos from one state never appear in another.
        var wall = new PhotoBoothWall(
            ScreensScratch.Fresh("photo-booth"), 500, null, null);
        var warming = PhotoBoothScreens.WarmupFor(state);
        // With no warm-up, the wall is seeded with three photos. Each is captioned and shared, and
        // its index picks its image.
        if (warming is null)
        {
            string[] captions = ["Yellow beanie, big grin energy", "Denim jacket and a peace sign",
                                 "Striped scarf, pure weekend vibes"];
            for (var index = 0; index < captions.Length; index++)
            {
                var photo = wall.Add(PhotoBoothWarmImage.Png(index));
                wall.Caption(photo, captions[index]);
                // Shared, not merely captioned.
                wall.Share(photo);
            }
        }

        var booth = new PhotoBoothWindow(wall, this.log);
        try
        {
            // Opened first. The state-specific calls below apply to an open booth.
            await booth.OpenAsync(overtake: false);
            if (state == "attract") booth.Attract(overtake: true);
            if (warming is not null) booth.Warming(warming);
            else booth.Ready();
            if (state == "one-moment") booth.Trouble(PhotoBoothTrouble.Engine);
            if (state == "staff") booth.Staff(PhotoBoothScreens.StaffSample);
            await Task.Delay(Settle);
            // Switching to the wall needs a second settle before rendering.
            if (state == "wall")
            {
                booth.ShowWall();
                await Task.Delay(Settle);
            }
            if (booth.Root is not { } root) return "the photo booth has no content";
            // There is no backdrop, so the PNG keeps the booth's alpha and an audit may be
            // written.
            return await this.RenderAsync(root, path, null, growToPopups: false);
        }
        finally
        {
            booth.Close();
        }
    }

    /// <summary>Shoots one task sheet — the window's content root in isolation.</summary>
    private async Task<string?> ShootTaskSheetAsync(string state, string path)
    {
        var sheetModel = ScreenFixtures.TaskSheetFor(state);
        if (sheetModel is null)
            return $"unknown task sheet state '{state}'";
        var sheet = new TaskSheetWindow(sheetModel);
        try
        {
            // Activate first: an unactivated window renders an empty client area.
            sheet.Activate();
            // Centred after activation, on the primary display's work area.
            sheet.CenterOn(DisplayArea.Primary.WorkArea);
            await Task.Delay(Settle);
            if (sheet.Content is not FrameworkElement root) return "the task sheet has no content";
            this.log($"[screens] task sheet {state}: client {root.ActualWidth:0.##}x"
                     + $"{root.ActualHeight:0.##}, content {sheet.ContentHeight:0.##}");
            // Fit to what the sheet settled to.
            return await this.RenderAsync(root, path, null, heightDips: sheet.ContentHeight);
        }
        finally
        {
            sheet.Close();
        }
    }

    /// <summary>
    /// Shoots one tooltip. A ToolTip opens only while the app holds pointer input, which no unfocused
    /// capture window does, so the shot opens one by code, renders it out of its popup, and closes it at once.
    /// </summary>
    private async Task<string?> ShootToolTipAsync(string path)
    {
        var tip = new Microsoft.UI.Xaml.Controls.ToolTip { Content = "Search" };
        // Attached to the window root for the shot, and detached in the finally below.
        Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(this.Root, tip);
        tip.IsOpen = true;
        try
        {
            // The open builds the control's template across several ticks; the first paint is the
            // control at zero size.
            for (var waited = 0; waited < 30; waited += 1)
            {
                await Task.Delay(100);
                foreach (var popup in Microsoft.UI.Xaml.Media.VisualTreeHelper.GetOpenPopupsForXamlRoot(this.Root.XamlRoot))
                {
                    if (popup.Child is not Microsoft.UI.Xaml.Controls.ToolTip { ActualWidth: > 0 } open) continue;
                    await Task.Delay(Settle);
                    // Renders the tooltip itself. Popup overlays skip tooltips, so rendering the
                    // root would leave it out.
                    return await this.RenderAsync(open, path, backdrop: (0x80, 0x80, 0x80), growToPopups: false);
                }
            }
            return "the tooltip did not open";
        }
        finally
        {
            tip.IsOpen = false;
            Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(this.Root, null);
        }
    }

    /// <summary>
    /// Shoots the window-number badges over both a bright and a dark surface, so a floating badge is seen
    /// to stay legible on either.
    /// </summary>
    private async Task<string?> ShootWindowNumbersAsync(string path)
    {
        var row = new Microsoft.UI.Xaml.Controls.StackPanel();
        // A white surface, then a near-black 0x202020 one, stacked top to bottom.
        foreach (var surface in new[] { Microsoft.UI.Colors.White, global::Windows.UI.Color.FromArgb(255, 0x20, 0x20, 0x20) })
        {
            var tile = new Microsoft.UI.Xaml.Controls.StackPanel
            {
                Orientation = Microsoft.UI.Xaml.Controls.Orientation.Horizontal,
                Spacing = 24,
                Padding = new Microsoft.UI.Xaml.Thickness(24),
                Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(surface),
            };
            foreach (var window in ScreenFixtures.NumberedWindows)
                tile.Children.Add(WindowNumbersOverlay.Badge(window));
            row.Children.Add(tile);
        }

        // A separate window hosts the badges, so they render outside the app's own root. It is
        // closed even on failure.
        var stage = new Microsoft.UI.Xaml.Window { Content = row, Title = "Assistant window numbers" };
        try
        {
            stage.Activate();
            await Task.Delay(Settle);
            return await this.RenderAsync(row, path, backdrop: (0x80, 0x80, 0x80), growToPopups: false);
        }
        finally
        {
            stage.Close();
        }
    }

    /// <summary>
    /// Shoots the tray context menu. A <c>MenuFlyout</c> opens only while the app holds pointer
    /// input, which an unfocused capture window never does, so the shot opens one by code, renders it
    /// from its popup, and closes it at once.
    /// </summary>
    private async Task<string?> ShootTrayMenuAsync(string path)
    {
        var menu = Cortex.App.Tray.TrayIcon.BuildMenu(this.shell, () => { }, () => { });
        // Opens at 200,200 dips from the window root's origin.
        menu.ShowAt(this.Root, new Microsoft.UI.Xaml.Controls.Primitives.FlyoutShowOptions { Position = new global::Windows.Foundation.Point(200, 200) });
        try
        {
            // The flyout is found on the open popups, like the tooltip.
            for (var waited = 0; waited < 30; waited += 1)
            {
                await Task.Delay(100);
                foreach (var popup in Microsoft.UI.Xaml.Media.VisualTreeHelper
                             .GetOpenPopupsForXamlRoot(this.Root.XamlRoot))
                    if (popup.Child is Microsoft.UI.Xaml.Controls.MenuFlyoutPresenter { ActualWidth: > 0 } presenter)
                    {
                        await Task.Delay(Settle);
                        return await this.RenderAsync(presenter, path,
                            backdrop: (0x80, 0x80, 0x80), growToPopups: false);
                    }
            }
            return "the tray menu did not open";
        }
        finally
        {
            // Hidden on every path, including a menu that never opened.
            menu.Hide();
        }
    }
}

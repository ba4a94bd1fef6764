/*
 * Tests ShellViewModel on a real call from CallRig. It covers page and detail navigation with a
 * stack of details, and how a search query is routed between the Personalize index and global
 * search. It also covers activation links, the call cover, the demo and event locks, the command
 * bar, the sidebar's stored state, and the translate and meeting hand-overs. The Shell helper
 * builds the shell that every shell test in this folder shares. Its wiring therefore decides which
 * hub keys, search settings and detail kinds exist in all of them.
 */
using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Search;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Sessions.Translate;
using Cortex.Tests.CallSession;
using Cortex.Tests.Modes;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;

namespace Cortex.Tests.Shell;

/// <summary>The shell over the real call screen: where it goes, what covers it, what it refuses.</summary>
public sealed class ShellNavigationTests
{
    /// <summary>A shell joined to the rig's call, with the Personalize hub, search and details the program gives it.</summary>
    internal static ShellViewModel Shell(CallRig rig, List<string>? log = null)
    {
        // Log stays null unless a list is passed, so tests that do not check logging get no
        // logger.
        var shell = new ShellViewModel(rig.Call) { Log = log is null ? null : log.Add };
        // The hub's page factory decides which keys have pages: only modes, personal and account
        // do. Any other key gives null, which the search and Studio rail tests treat as a key
        // without a page.
        shell.Personalize = new PersonalizeHubViewModel(key => key switch
        {
            "modes" => new ModesViewModel(shell, _ => { }),
            "personal" => "about you",
            "account" => "about",
            _ => null,
        });
        // The shell's own search knows a single setting, so settings queries through the shell can
        // only find Microphone.
        shell.Search = new GlobalSearchViewModel([new GlobalSearchSetting("Microphone", new NavTarget("personalize", "modes"))]);
        // Only note and job targets build a detail, as the text of kind and id. Any other kind
        // returns null, which the link test expects to leave the window on Home.
        shell.DetailFactory = target => target.Kind is "note" or "job" ? $"{target.Kind} {target.Id}" : null;
        return shell;
    }

    [Fact]
    public async Task The_search_finds_only_a_setting_the_hub_gives_a_page()
    {
        await using var rig = new CallRig();
        var shell = Shell(rig);
        // Both settings contain the query, but only one whose key the hub gives a page may be the
        // top setting. HasPage filters Sound out, leaving the modes setting.
        var search = new GlobalSearchViewModel([new GlobalSearchSetting("Sound", new NavTarget("personalize", "sound")),
            new GlobalSearchSetting("SoundModes", new NavTarget("personalize", "modes"))], shell.Personalize.HasPage);

        Assert.Equal("modes", search.TopSetting("sound")?.Id);
    }

    [Fact]
    public async Task The_shell_moves_between_pages_details_links_and_the_call_cover()
    {
        await using var rig = new CallRig();
        var shell = Shell(rig);

        // Details opened from Recent stack up. The newest shows, older ones sit in DetailsUnder,
        // and DetailRoot keeps the page that each CloseDetail returns to once the stack is empty.
        shell.Open(new NavTarget("recent"));
        shell.Open(new NavTarget("note", "n1"));
        shell.Open(new NavTarget("note", "n2"));
        Assert.Equal((ShellDestination.Detail, "note n2", ShellDestination.Recent), (shell.Destination, shell.Detail, shell.DetailRoot));
        Assert.Equal(["note n1"], shell.DetailsUnder);
        shell.CloseDetail();
        Assert.Equal("note n1", shell.Detail);
        shell.CloseDetail();
        Assert.Equal((ShellDestination.Recent, null), (shell.Destination, shell.Detail));

        shell.Open(new NavTarget("personalize", "modes"));
        Assert.Equal(ShellDestination.Personalize, shell.Destination);
        Assert.IsType<ModesViewModel>(shell.Personalize.Current);
        // A query typed while Personalize shows filters the hub's own index and the shell stays
        // put. From Home, the same query opens global search.
        shell.SearchQuery = "micro";
        Assert.Equal((ShellDestination.Personalize, "micro"), (shell.Destination, shell.Personalize.Index.Query));
        shell.ClearSearch();
        shell.Open(new NavTarget("home"));
        shell.SearchQuery = "micro";
        Assert.Equal((ShellDestination.Search, "micro"), (shell.Destination, shell.Search.Query));
        // The activation arguments are scanned for a link, so the hidden flag beside it does not
        // stop the job link from opening its detail.
        shell.HandleActivation(["--hidden", "cortex://job/42"]);
        Assert.Equal("job 42", shell.Detail);

        var ended = 0;
        rig.Call.Ended += () => ended++;
        // PresentCall covers the window with the call and starts it, and dismissing the call ends
        // it. The test waits for the live phase and then for Ended before checking the cover is
        // gone.
        shell.PresentCall();
        Assert.True(shell.IsCallPresented);
        await CallRig.Until(() => rig.Call.Phase == CallPhase.Live, "a live call");
        shell.DismissCall();
        await CallRig.Until(() => ended == 1, "the end");
        Assert.Equal(ShellCover.None, shell.Cover);
    }

    [Fact]
    public async Task A_demo_sends_refused_places_home_and_drops_links_while_event_mode_holds_the_window()
    {
        await using var rig = new CallRig();
        var log = new List<string>();
        var shell = Shell(rig, log);
        shell.Open(new NavTarget("note", "n1"));

        // Setting DemoAllows is what locks both the call and the banner. While the demo holds, the
        // banner stops offering to stop offline work.
        var banner = new OfflineBannerViewModel(new InMemoryDesktopControlSettings { WorkOffline = true }, null, () => { });
        shell.OfflineBanner = banner;
        shell.DemoAllows = (to, detail) => to == ShellDestination.Home;
        Assert.Equal((true, true, false), (rig.Call.IsDemoLocked, banner.IsDemoLocked, banner.OffersStop));
        // A target the demo refuses sends the shell Home and clears the open detail.
        shell.Open(new NavTarget("note", "n2"));
        Assert.Equal((ShellDestination.Home, null), (shell.Destination, shell.Detail));
        shell.HandleActivation(["cortex://job/42"]);
        Assert.Equal("[demo] link dropped kind=job", Assert.Single(log));
        // Clearing DemoAllows ends the demo, and the demo settings flag and the call's lock are
        // expected to drop with it.
        shell.ShowsDemoSettings = true;
        shell.DemoAllows = null;
        Assert.False(shell.ShowsDemoSettings);
        Assert.False(rig.Call.IsDemoLocked);

        // The event lock drops links and forces Home, even over a destination set just before. The
        // drop is logged under the photo-booth tag.
        shell.IsEventLocked = true;
        shell.Destination = ShellDestination.Recent;
        shell.HandleActivation(["cortex://job/42"]);
        Assert.Equal(ShellDestination.Home, shell.Destination);
        Assert.Equal("[photo-booth] link dropped: event mode", log[^1]);
    }

    [Fact]
    public async Task Links_start_calls_only_for_modes_the_app_knows_and_unbuilt_targets_leave_the_window_alone()
    {
        await using var rig = new CallRig();
        var shell = Shell(rig);
        var starts = new List<CallStartRequest>();
        shell.CallStartRequested += starts.Add;

        // Each argument is tried as a link. A known mode starts a call with that mode, and a bare
        // call link starts one with no mode. An unknown mode or a link outside the app's scheme
        // starts nothing.
        shell.HandleActivation(["cortex://call?mode=dictate", "cortex://call?mode=juggle", "https://example.com/", "cortex://call"]);
        Assert.Equal([CallStartMode.Dictate, null], starts.Select(start => start.Mode));
        Assert.All(starts, start => Assert.Equal("deeplink", start.Source));

        shell.Open(new NavTarget("unknown-kind", "x"));
        Assert.Equal(ShellDestination.Home, shell.Destination);
        // A target kind that names a list, not a detail, lands on Recent.
        shell.Open(new NavTarget("all-calls"));
        Assert.Equal(ShellDestination.Recent, shell.Destination);
        // An empty query does not move the shell to Search.
        shell.SearchQuery = "";
        Assert.Equal(ShellDestination.Recent, shell.Destination);
        // A connector callback link opens Personalize with no key open.
        shell.HandleActivation(["cortex://connector-callback?code=1"]);
        Assert.Equal((ShellDestination.Personalize, null), (shell.Destination, shell.Personalize.OpenKey));
    }

    [Fact]
    public async Task The_command_bar_sends_trimmed_text_only_and_the_sidebar_remembers_its_state()
    {
        await using var rig = new CallRig();
        var shell = Shell(rig);
        var sent = new List<string>();
        shell.CommandSubmitted += sent.Add;

        // Whitespace-only text cannot be submitted. Submitted text is trimmed, and the bar is
        // emptied after submitting.
        shell.CommandBarText = "   ";
        Assert.False(shell.SubmitCommandBarCommand.CanExecute(null));
        shell.CommandBarText = "  open notepad ";
        shell.SubmitCommandBarCommand.Execute(null);
        Assert.Equal(["open notepad"], sent);
        Assert.Equal("", shell.CommandBarText);

        // Toggling writes the collapsed state to the store as the string true. A fresh shell given
        // the same store starts collapsed, with its toggle titled for showing the sidebar again.
        var store = new MemoryStore();
        shell.SidebarStore = store;
        shell.ToggleSidebarCommand.Execute(null);
        Assert.Equal("true", store.GetString(ShellViewModel.SidebarCollapsedKey));
        var next = Shell(rig);
        next.SidebarStore = store;
        Assert.Equal((true, ShellViewModel.ShowSidebarTitle), (next.IsSidebarCollapsed, next.SidebarToggleTitle));
        // The badge is null at zero, the number itself up to 20, and an exclamation mark from 21
        // on.
        Assert.Equal([null, "20", "!"], new[] { 0, 20, 21 }.Select(ShellViewModel.BadgeText));
    }

    [Fact]
    public async Task A_translate_hand_over_needs_the_call_up_and_two_different_languages()
    {
        await using var rig = new CallRig();
        var shell = Shell(rig);
        var languages = new MemoryStore();
        TranslateRecentPairs.Use(new TranslateLanguagePair("en", "es"), languages);

        // The first hand-over finds the call down, because its delegate returns false. The second
        // asks for the same language twice, differing only by case. Neither one presents the call.
        await shell.HandOverToTranslateAsync(new TranslateRequest(null, "fr"), () => false, languages);
        await shell.HandOverToTranslateAsync(new TranslateRequest("de", "DE"), () => true, languages);
        Assert.False(shell.IsCallPresented);

        // Settle fills a missing source from the most recent stored pair, giving en to fr. With
        // nothing stored, ForStart takes the given default as source and Detect as target.
        Assert.Equal(new TranslateLanguagePair("en", "fr"), TranslateLanguagePair.Settle(new TranslateRequest(null, "fr"), languages, "pt"));
        Assert.Equal(new TranslateLanguagePair("pt", TranslateLanguagePair.Detect), TranslateLanguagePair.ForStart(new MemoryStore(), "pt"));
    }

    [Fact]
    public async Task A_meeting_ask_without_a_recorder_is_dropped_and_said_so()
    {
        await using var rig = new CallRig();
        var log = new List<string>();
        var shell = Shell(rig, log);

        // The shell built by Shell has no recorder, so the start request is logged and dropped.
        // Opening the meeting target afterward presents no notes and records nothing.
        await shell.HandOverToMeetingRecorderAsync(MeetingRecorderAction.Start);
        shell.Open(new NavTarget("meeting"));

        Assert.Equal(["[meeting] hand-over dropped action=start reason=no_recorder"], log);
        Assert.False(shell.IsNotesPresented);
        Assert.False(shell.IsRecordingMeeting);
    }
}

/*
 * Covers the Modes page logic: which surface a switch goes to, and how each mode tile's state
 * follows from ModesEnvironment and the current call. It also checks how the environment is read
 * from stored settings. The picker and mode-row view models, the tour gap row, and first-use tips
 * kept in a MemoryStore are tested the same way: pure helpers and view models whose callbacks
 * record into plain lists.
 */
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.Core.Features.Notetake;

namespace Cortex.Tests.Modes;

/// <summary>The Modes page and panel: where a switch goes, each mode's tile, the picker and the tips.</summary>
public sealed class ModesPageTests
{
    /// <summary>
    /// An environment with everything set up; each test turns one piece off with `with`.
    /// </summary>
    private static readonly ModesEnvironment Everything = new(TranslateOn: true, MeetingEntry.Begins, DesktopControlOn: true, CodingAgentConnected: true);

    [Fact]
    public void A_switch_goes_to_the_surface_its_call_is_on_else_the_main_window_for_its_pages_else_the_panel()
    {
        // The surface that holds the call wins, even when a call also sits in the main window.
        Assert.Equal(CallSurface.Panel, ModeRouting.For("modes_page", callInPanel: true, callInMainWindow: true));
        // FreshStart goes to the main window with no call anywhere, and StartsAfresh reports it as
        // a fresh start.
        Assert.Equal(CallSurface.MainWindow, ModeRouting.For(ModeRouting.FreshStart, false, false));
        Assert.Equal(CallSurface.MainWindow, ModeRouting.For(ModeRouting.OrbMenu, false, callInMainWindow: true));
        // Wake is not one of the main window's sources, so with no call it falls through to the
        // panel.
        Assert.Equal(CallSurface.Panel, ModeRouting.For(ModeRouting.Wake, false, false));
        Assert.True(ModeRouting.StartsAfresh(ModeRouting.FreshStart));
    }

    [Fact]
    public void Each_tile_reads_on_ready_needing_setup_or_held_offline_and_the_call_menu_drops_those_needing_setup()
    {
        var env = Everything with { TranslateOn = false, DesktopControlOn = false };
        // An active call that is neither dictating nor recording, so Talk reads On.
        var call = new ModesCall(Active: true, Main: null, Dictating: false, Recording: false);

        var rows = CortexModes.Rows(env, call);

        Assert.Equal([CortexMode.Talk, CortexMode.Dictate, CortexMode.Desktop, CortexMode.Coding, CortexMode.Meeting], rows.Select(row => row.Mode));
        // With translate off, its tile is missing; Dictate and Desktop both need desktop control,
        // so both read NeedsSetup, and the call menu keeps only Talk, Coding and Meeting.
        Assert.Equal([ModeState.On, ModeState.NeedsSetup, ModeState.NeedsSetup, ModeState.Ready, ModeState.Ready], rows.Select(row => row.State));
        Assert.Equal(ModesText.SetupDesktopControl, rows[1].MenuHint);
        Assert.Equal([CortexMode.Talk, CortexMode.Coding, CortexMode.Meeting], CortexModes.CallMenu(env, call).Select(row => row.Mode));
        // Offline with meetings closed, Dictate, Coding and Meeting read NotOfflineYet, and Talk
        // reads Ready rather than On because the call is idle.
        var offline = CortexModes.Rows(Everything with { WorkOffline = true, Meeting = MeetingEntry.Closed }, ModesCall.Idle);
        Assert.Equal([ModeState.Ready, ModeState.NotOfflineYet, ModeState.Ready, ModeState.NotOfflineYet, ModeState.NotOfflineYet], offline.Select(row => row.State));
    }

    [Fact]
    public void The_environment_reads_each_key_name_while_its_switch_is_on_and_the_translate_language()
    {
        var keys = new MemoryStore();
        // No talk key is stored, yet TalkKey reads "Right Ctrl"; the dictate key's stored value
        // ends with the display name that DictateKey returns.
        keys.SetString("cortex_dictation_key", "windows:165:Right Alt");
        // With the desktop key switch off, DesktopKey is null.
        keys.SetString("cortex_desktop_mode_key_enabled", "false");
        keys.SetString("wake_word_enabled", "true");
        // TranslateInto takes the second language in the list, and the voice hint shows that
        // language's display name.
        keys.SetString("cortex_translate_languages", "en,ja");

        var env = ModesEnvironment.Read(true, MeetingEntry.Begins, true, false, keys);

        Assert.Equal(("Right Ctrl", "Right Alt", null), (env.TalkKey, env.DictateKey, env.DesktopKey));
        Assert.True(env.WakeWordOn);
        Assert.Equal("ja", env.TranslateInto);
        Assert.Equal("Say “Translate to Japanese”", CortexModes.Info(CortexMode.Translate, env).VoiceHint);
    }

    [Fact]
    public void The_picker_opens_on_todays_rows_starts_a_pickable_mode_and_ignores_one_held_offline()
    {
        var chosen = new List<CortexMode>();
        var env = Everything with { WorkOffline = true };
        // The picker builds its menu source through a factory; a factory that returns null leaves
        // Open unable to run, as the last assertion shows.
        var picker = new ModesPickerViewModel(() => new ModesMenuSource(() => CortexModes.CallMenu(env, ModesCall.Idle), chosen.Add));
        picker.OpenCommand.Execute(null);
        Assert.True(picker.IsOpen);
        var translate = picker.Rows.Single(row => row.Mode == CortexMode.Translate);
        // The accessible name joins the mode's label with the reason it cannot start.
        Assert.Equal("Translate, Not available offline yet", translate.AccessibleName);

        // Choosing a row held offline does nothing: the picker stays open and nothing is recorded.
        picker.ChooseCommand.Execute(translate);
        Assert.True(picker.IsOpen);
        // Choosing a pickable row reports it and closes the picker.
        picker.ChooseCommand.Execute(picker.Rows.Single(row => row.Mode == CortexMode.Dictate));

        Assert.False(picker.IsOpen);
        Assert.Equal([CortexMode.Dictate], chosen);
        Assert.False(new ModesPickerViewModel(() => null).OpenCommand.CanExecute(null));
    }

    [Fact]
    public void A_mode_row_starts_or_sets_up_its_mode_and_shows_its_tours_with_their_reasons()
    {
        var started = new List<CortexMode>();
        var setups = new List<ModeSetup>();
        var toured = new List<string>();
        // With desktop control off, rows[2] needs setup, so its setup command reports
        // DesktopControl and its start command stays disabled.
        var rows = CortexModes.Rows(Everything with { DesktopControlOn = false }, ModesCall.Idle);
        var talk = new ModeRowViewModel(rows[0], started.Add, setups.Add, offer => toured.Add(offer.Tour.Id));
        var dictate = new ModeRowViewModel(rows[2], started.Add, setups.Add);
        // A context in which the tours can run; only CallActive changes, later, to block them.
        var context = new ModeTourContext(true, true, true, false) { WorkOffline = true, DesktopControlOn = true };

        talk.StartCommand.Execute(null);
        dictate.SetupCommand.Execute(null);
        Assert.False(dictate.StartCommand.CanExecute(null));
        talk.ShowTour(ModeTours.Shelf(context));
        // TourCommand offers the row's own tour, and the single extra offer in MoreTours is the
        // photo booth.
        talk.TourCommand.Execute(null);
        talk.MoreTours.Single().Command.Execute(null);
        // With a call active, the tour is disabled with EndCallFirst as the reason, and that
        // reason is appended to the extra offer's name.
        talk.ShowTour(ModeTours.Shelf(context with { CallActive = true }));

        Assert.Equal([CortexMode.Talk], started);
        Assert.Equal([ModeSetup.DesktopControl], setups);
        Assert.Equal(["talk", "photo-booth"], toured);
        Assert.Equal("Photo booth: start the Photo booth tour, End the call first", talk.MoreTours.Single().Name);
        Assert.False(talk.TourEnabled);
        Assert.Equal(ModeTourText.EndCallFirst, talk.TourReason);
    }

    [Fact]
    public void A_tour_gap_row_shows_while_the_speech_server_is_missing_and_hides_once_it_is_there()
    {
        // A gap row for the speech server, with a setup command that does nothing.
        var gap = new TourGapRowViewModel(TourPart.SpeechServer, new RelayCommand(() => { }));
        var context = new ModeTourContext(true, true, LocalSpeechAnswers: false, false);

        // GapFor returns a gap while LocalSpeechAnswers is false and none once it is true, which
        // shows or hides the row.
        gap.Show(ModeTours.Shelf(context).GapFor(gap.Part));
        Assert.True(gap.Shows);
        Assert.Equal("Set up the speech server", gap.SetUpName);
        gap.Show(ModeTours.Shelf(context with { LocalSpeechAnswers = true }).GapFor(gap.Part));
        Assert.False(gap.Shows);
    }

    [Fact]
    public void A_modes_first_use_tip_shows_once_is_remembered_in_the_store_and_shows_again_after_reset()
    {
        var store = new MemoryStore();
        // The first TakeHint returns the tip and records that in the store, so a new ModeTips over
        // the same store returns null; Talk has no tip at all.
        Assert.Equal(ModesText.DictateFirstUse, new ModeTips(store).TakeHint(CortexMode.Dictate));
        Assert.Null(new ModeTips(store).TakeHint(CortexMode.Dictate));
        Assert.Null(new ModeTips(store).TakeHint(CortexMode.Talk));

        new ModeTips(store).Reset();

        Assert.Equal(ModesText.DictateFirstUse, new ModeTips(store).TakeHint(CortexMode.Dictate));
        // Without a store, no hint is ever given.
        Assert.Null(new ModeTips(null).TakeHint(CortexMode.Dictate));
    }
}

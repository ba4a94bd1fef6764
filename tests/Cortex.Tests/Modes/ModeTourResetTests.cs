/*
 * ModeTourReset puts the PC back after a tour through a FakeDesk and a MemoryStore. Turn flips a
 * switch on the desk and records its value to restore under ModeTourSwitches.Key. Ended restores
 * the switches, closes the tour's notepad, clears copied text from the clipboard and returns a
 * report. RecoverSwitches does the same for a record left by a run that never ended, and Watch
 * drops switches the visitor turned back.
 */
using Cortex.App.Modes.Tour;
using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.Tests.Modes;

/// <summary>Putting the PC back the way the tour found it, through the desk and the settings store.</summary>
public sealed class ModeTourResetTests
{
    /// <summary>
    /// A fresh desk, store and log for each test, since xUnit builds a new instance per test.
    /// </summary>
    private readonly FakeDesk desk = new();
    private readonly MemoryStore settings = new();
    private readonly List<string> log = [];

    [Fact]
    public async Task Reset_puts_back_the_switches_it_turned_closes_its_notepad_and_reopens_modes()
    {
        var reset = new ModeTourReset<string>(desk, settings, log.Add);
        reset.Began(stage: true);
        reset.Turn(ModeTourSwitch.WorkOffline, true);
        reset.Turn(ModeTourSwitch.DictationKey, true);
        // Each turned switch is recorded with the value to put back as soon as it is turned,
        // before the tour ends.
        Assert.Equal("work_offline=false,dictation_key=false", settings.GetString(ModeTourSwitches.Key));
        Assert.Equal(ModeTourOpen.Opened, await reset.OpenNotepadAsync());

        var result = await reset.Ended(ModeTourEndWhy.Done, copied: null);

        Assert.False(desk.IsOn(ModeTourSwitch.WorkOffline) || desk.IsOn(ModeTourSwitch.DictationKey));
        Assert.Null(settings.GetString(ModeTourSwitches.Key));
        // The report lists each switch's outcome, in an order unlike the order the switches were
        // turned.
        Assert.Equal("dictation_key:restored,work_offline:restored", result!.Switches);
        // Starting with a stage gives a stage outcome of blank; the notepad and arcade are closed,
        // and dictation and modes are ok.
        Assert.Equal(("closed", "blank", "closed", "ok", "ok"), (result.Notepad, result.Stage, result.Arcade, result.Dictation, result.Modes));
        Assert.Empty(desk.OpenWindows);
        // Ending reopens modes once.
        Assert.Equal(1, desk.ModesOpened);
    }

    [Fact]
    public async Task A_dictation_copied_to_the_clipboard_is_told_on_the_card_and_cleared_by_the_reset()
    {
        var store = new ModeTourStore(_ => { }, log.Add);
        var dictation = new ModeTourDictation(store, new ModeTourIdle(TimeProvider.System), log.Add);
        store.Start(ModeTours.Dictation(new(true, DictationKeyOn: true, LocalSpeechAnswers: true, MeetingRecording: false)));
        dictation.Landed(new(1, PushToTalkPath.InPlace, PushToTalkWay.Hold, LandingOutcome.Copied, TimeSpan.Zero, "So all of this runs here.", "so all of this runs here"));
        // A landing copied to the clipboard sets the copied line on the card.
        Assert.Equal(ModeTourText.DictationCopied, store.ReactionLine);
        desk.Clipboard = "notes: so all of this runs here";

        // The copied text taken from dictation is handed to Ended, which clears it from the
        // clipboard.
        var result = await new ModeTourReset<string>(desk, settings, log.Add).Ended(ModeTourEndWhy.EndTour, dictation.TakeCopied());

        Assert.Equal("cleared", result!.Clipboard);
        Assert.Equal("", desk.Clipboard);
        // TakeCopied hands the text out once; a second take gives null.
        Assert.Null(dictation.TakeCopied());
    }

    [Fact]
    public void Switches_left_turned_by_a_walk_that_never_ended_are_put_back_at_the_next_launch()
    {
        // This reset never ends, so its record stays in settings for the next instance to find.
        new ModeTourReset<string>(desk, settings, log.Add).Turn(ModeTourSwitch.WorkOffline, true);
        Assert.True(desk.IsOn(ModeTourSwitch.WorkOffline));

        new ModeTourReset<string>(desk, settings, log.Add).RecoverSwitches();

        Assert.False(desk.IsOn(ModeTourSwitch.WorkOffline));
        Assert.Null(settings.GetString(ModeTourSwitches.Key));
        // Recovery restores the switch, removes the record and logs it as a launch outcome.
        Assert.Contains("[tour] launch switches=work_offline:restored", log);
    }

    [Fact]
    public async Task What_cannot_be_put_back_is_reported_and_a_switch_that_failed_stays_on_record()
    {
        var reset = new ModeTourReset<string>(desk, settings, log.Add);
        reset.Turn(ModeTourSwitch.TalkOnThisPc, true);
        await reset.OpenNotepadAsync();
        // The desk refuses to turn the switch back, the notepad will not close, and the clipboard
        // holds other text.
        desk.Refuses = ModeTourSwitch.TalkOnThisPc;
        desk.NotepadCloses = false;
        desk.Clipboard = "the visitor's own text";

        var result = await reset.Ended(ModeTourEndWhy.EndTour, copied: "So all of this runs here.");

        Assert.Equal("talk_on_this_pc:failed", result!.Switches);
        // The failed switch stays in the record so a later recovery can try it again.
        Assert.Equal("talk_on_this_pc=false", settings.GetString(ModeTourSwitches.Key));
        Assert.True(result.NotepadLeftOpen);
        // The clipboard holds text other than the copied line, so it is kept.
        Assert.Equal("kept", result.Clipboard);
    }

    [Fact]
    public void A_switch_the_visitor_turned_back_themselves_is_no_longer_the_walks_to_put_back()
    {
        var reset = new ModeTourReset<string>(desk, settings, log.Add);
        reset.Turn(ModeTourSwitch.DictationKey, true);
        // The second Turn of a switch that is already on is logged with the outcome already.
        reset.Turn(ModeTourSwitch.DictationKey, true);
        desk.Set(ModeTourSwitch.DictationKey, false);

        // Watch sees the visitor turned the switch off and drops it from the record.
        reset.Watch();

        Assert.Null(settings.GetString(ModeTourSwitches.Key));
        Assert.Contains("[tour] switch name=dictation_key to=on outcome=already", log);
    }
}

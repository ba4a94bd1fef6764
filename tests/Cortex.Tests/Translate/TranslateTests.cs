/*
 * Drives a translated call from start to end against the server and audio in CallRig. It starts
 * with a pair, changes the pair through the picker, receives a translated turn, acts on its line
 * and then ends. Every change is async, so each step waits on Wait.Until before asserting.
 */
using Cortex.Core.Sessions.Translate;
using Cortex.Tests.CallSession;
using CallPhase = Cortex.App.ViewModels.CallPhase;

namespace Cortex.Tests.Translate;

public class TranslateTests
{
    [Fact]
    public async Task A_translation_takes_its_pair_captions_a_line_and_stops()
    {
        await using var rig = new CallRig();
        var call = rig.Call;
        var picker = call.TranslatePicker;

        await call.StartTranslationAsync(new TranslateLanguagePair("en", "es"));
        // Reaching Live is not enough on its own: the call must also have stopped awaiting a
        // reply, with no captions yet, before the start message is read.
        await Wait.Until(() => call.Phase == CallPhase.Live && !call.IsAwaitingReply && call.TranslationCaptionsEmpty, "a live translation");
        var start = rig.Server.Last("start");
        Assert.Equal("translate", start.GetProperty("mode").GetString());
        Assert.Equal("es", start.GetProperty("theirs").GetString());
        Assert.Equal("Translating English ↔ Spanish", call.TranslateTip);

        picker.OpenCommand.Execute(null);
        // Choosing a pair closes the picker immediately and sends translate_languages to the
        // server.
        picker.Choose(new TranslateLanguagePair("en", "auto"));
        Assert.False(picker.IsOpen);
        await Wait.Until(() => rig.Server.Types.Contains("translate_languages"), "the new pair");
        // Feeding 640 bytes is expected to reach the server as exactly one audio frame.
        rig.Audio.Feed(new byte[640]);
        await Wait.Until(() => rig.Server.AudioFrames == 1, "the mic's audio");

        // This turn is heard in French while the pair is en/auto. The caption shows the
        // translation in English, and the place line marks French as detected.
        await rig.Server.SendAsync(new { type = "translate_turn", id = "t1", speaker = "them", language = "fr",
            heard = "Bonjour", translated = "Hello", final = true });
        await Wait.Until(() => call.HasTranslationCaption && call.Transcript.Count == 1, "the caption and its line");
        Assert.Equal("Hello", call.TranslationCaption);
        Assert.Equal("Bonjour", call.TranslationCaptionHeard);
        Assert.Equal("English", call.TranslationCaptionLanguage);
        Assert.Equal(" · English ↔ French (detected)", call.TranslatePlace);
        // The transcript line keeps the heard text, not the translation. SayLineAgain sends t1
        // back as turn_id.
        Assert.Equal("Bonjour", call.Transcript[^1].Text);
        call.SayLineAgainCommand.Execute(call.Transcript[^1]);
        await Wait.Until(() => rig.Server.Types.Contains("translate_line_action"), "the line action");
        Assert.Equal("t1", rig.Server.Last("translate_line_action").GetProperty("turn_id").GetString());

        picker.EndCommand.Execute(null);
        await Wait.Until(() => call.Phase == CallPhase.Ended && rig.Server.Types[^1] == "end", "the end");
        Assert.False(call.TranslateModeOn);
        // Recent holds only the pair chosen in the picker, not the pair the call started with.
        Assert.Equal([new TranslateLanguagePair("en", "auto")], picker.Recent);
    }

    [Fact]
    public async Task A_translation_whose_line_cannot_be_minted_fails_with_why()
    {
        await using var rig = new CallRig();
        // MintFails makes the server refuse to mint the line. The start should then end the call
        // with this sentence and leave capture off.
        rig.Server.MintFails = true;

        await rig.Call.StartTranslationAsync(new TranslateLanguagePair("en", "es"));

        await Wait.Until(() => rig.Call.Phase == CallPhase.Ended, "the failure");
        Assert.Equal("Couldn't start translating: the voice service didn't answer.", rig.Call.ErrorMessage);
        Assert.False(rig.Call.TranslateModeOn);
        Assert.False(rig.Audio.Capturing);
    }
}

using Cortex.App.ViewModels;
using Cortex.Core.Audio;

namespace Cortex.App.Call;

/// <summary>
/// What a toggle of sound sounds and says, for every place one is offered — the mic's own
/// arrangement: every toggle is logged and blips, and only the hotkey announces.
/// </summary>
public sealed class SoundMuteFeedback
{
    private readonly Action<string> log;
    private readonly Action<string>? announce;
    private readonly EarconQueue? blips;

    public SoundMuteFeedback(
        Action<string> log,
        Func<IAudioPlayback>? earcons = null,
        Action<string>? announce = null)
    {
        this.log = log;
        this.announce = announce;
        // Without a playback factory blips stays null, so Play is skipped and Drained is already
        // complete.
        blips = earcons is null
            ? null
            : new EarconQueue(earcons, error => this.log($"[sound] the earcon did not play: {error.Message}"));
    }

    internal Task Drained => blips?.Drained ?? Task.CompletedTask;

    public void Attach(CallViewModel? call)
    {
        if (call is not null)
        {
            // Each Attach adds another handler, so the same call attached twice logs and blips
            // twice.
            call.SoundToggled += Toggled;
        }
    }

    private void Toggled(bool muted, ToggleSource by)
    {
        log(SoundMuteKey.LogLine(muted, by));
        // No output-mute check here, unlike the mic's feedback: every sound toggle blips when a
        // playback exists.
        blips?.Play(SoundEarcon.For(muted));

        // A hotkey gets a spoken line; a button press does not.
        if (by == ToggleSource.Hotkey)
        {
            announce?.Invoke(CallControlRow.SoundSaid(muted));
        }
    }
}

using Cortex.App.ViewModels;
using Cortex.Core.Audio;

namespace Cortex.App.Call;

/// <summary>
/// What a toggle of the mic sounds and says, for every place one is offered.
///
/// One type, because a button has to answer the same way the hotkey does and several panels offer
/// one: the call panel's own, then tray, menu and notes all forwarded to it.
///
/// The blip and the sentence are woken by the toggle itself — by whichever holder, on the UI
/// thread — so nothing here polls and nothing wakes when there is nothing to say.
/// </summary>
public sealed class MicMuteFeedback
{
    private readonly Action<string> log;
    private readonly Action<string>? announce;
    private readonly EarconQueue? blips;

    /// <summary>
    /// An absent playback makes the blip a no-op, so a platform that cannot build one still
    /// writes what it did to the log. The sentence is passed in, or left out entirely.
    /// </summary>
    public MicMuteFeedback(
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
            : new EarconQueue(earcons, error => this.log($"[mic] the earcon did not play: {error.Message}"));
    }

    /// <summary>
    /// Resolves once every blip asked for has finished, so a test can assert a closed device
    /// rather than sleeping for it. Internal: a caller never waits on a blip.
    /// </summary>
    internal Task Drained => blips?.Drained ?? Task.CompletedTask;

    public void Attach(CallViewModel? call)
    {
        if (call is not null)
        {
            // The lambda captures call so Toggled can read its output mute. Each Attach adds
            // another handler, so attaching the same call twice logs and blips twice.
            call.MicToggled += (muted, by) => Toggled(call, muted, by);
        }
    }

    private void Toggled(CallViewModel call, bool muted, ToggleSource by)
    {
        // The log comes first and unconditionally, so a toggle is recorded even when no blip
        // plays.
        log(MicMuteKey.LogLine(muted, by));

        // No blip while the output is muted: a blip raised into a device being taken away is the
        // one sound that gets through.
        if (!call.IsOutputMuted)
        {
            blips?.Play(MicEarcon.For(muted));
        }

        // A hotkey is the user not looking at the button; a button press needs no spoken line.
        if (by == ToggleSource.Hotkey)
        {
            // The spoken line is not gated on output mute, unlike the blip above.
            announce?.Invoke(CallControlRow.MicSaid(muted));
        }
    }
}

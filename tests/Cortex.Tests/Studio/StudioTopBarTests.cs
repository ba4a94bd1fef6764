/*
 * Checks the Studio top bar's wake row: its label and dot tone for each wake phase, which property
 * changes are raised, and how the row and bar hide when locked. StudioWakeStatus.For decides the
 * text and tone, and the switch being off overrides any failure.
 */
using Cortex.App.Shell.Studio;
using Cortex.Core.WakeWord;

namespace Cortex.Tests.Studio;

public class StudioTopBarTests
{
    [Fact]
    public void Wake_row_says_the_phase_and_hides_in_the_locked_launcher()
    {
        var talked = 0;
        var bar = new StudioTopBarViewModel(() => talked++, () => { });
        var raised = new List<string?>();
        // Records every property name raised, to show which changes are announced.
        bar.PropertyChanged += (_, e) => raised.Add(e.PropertyName);

        // Before any Reflect, the wake row is hidden.
        Assert.False(bar.ShowsWake);
        bar.Reflect(WakePhase.Listening, enabled: true, "Computer");
        Assert.Equal("Computer is on", bar.WakeLabel);
        Assert.Equal(StudioDotTone.Positive, bar.WakeTone);
        Assert.True(bar.ShowsWake);

        // Hearing reads the same as Listening, so nothing is raised.
        raised.Clear();
        bar.Reflect(WakePhase.Hearing, enabled: true, "Computer");
        Assert.Empty(raised);

        bar.TalkCommand.Execute(null);
        Assert.Equal(1, talked);

        // Locking hides both the row and the bar and raises ShowsBar.
        bar.IsLocked = true;
        Assert.False(bar.ShowsWake);
        Assert.False(bar.ShowsBar);
        Assert.Contains(nameof(StudioTopBarViewModel.ShowsBar), raised);
    }

    [Fact]
    public void The_switch_wins_over_a_failure_and_failures_ask_for_attention()
    {
        Assert.Equal(new StudioWakeStatus("Hey is off", StudioDotTone.Quiet),
            StudioWakeStatus.For(WakePhase.MicUnavailable, enabled: false, "Hey"));
        Assert.Equal(new StudioWakeStatus("Hey can't hear the mic", StudioDotTone.Attention),
            StudioWakeStatus.For(WakePhase.AudioStalled, enabled: true, "Hey"));
        // Starting reads as on, but with a quiet dot rather than the positive dot of Listening.
        Assert.Equal(new StudioWakeStatus("Hey is on", StudioDotTone.Quiet),
            StudioWakeStatus.For(WakePhase.Starting, enabled: true, "Hey"));
    }
}

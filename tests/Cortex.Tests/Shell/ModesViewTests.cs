/*
 * Drives ModesViewModel over a shell built by ShellNavigationTests.Shell on a CallRig, and also
 * calls the shell's ChooseMode directly. The first test checks several things: the page's rows
 * mirror the shell's mode rows, and a start goes out as a CallStartRequest tagged with the page as
 * its source. It also checks that setup reports a settings key, and that Start listens to the
 * window-forward signal until Dispose. The second test checks that a mode needing setup redirects
 * to Personalize, and that a mode that cannot run offline changes nothing.
 */
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Notetake;
using Cortex.Tests.CallSession;
using Cortex.Tests.Modes;
using Cortex.Wire.Voice;

namespace Cortex.Tests.Shell;

/// <summary>The Modes page over the shell: its tiles, their start and setup buttons, its tour rows and tips.</summary>
public sealed class ModesViewTests
{
    [Fact]
    public async Task The_page_lists_the_shells_modes_starts_through_the_shell_and_sends_setup_to_its_settings()
    {
        await using var rig = new CallRig();
        var shell = ShellNavigationTests.Shell(rig);
        // The page reads the environment through a delegate, so rebinding env later changes what
        // it sees without setting the delegate again.
        var env = new ModesEnvironment(TranslateOn: false, MeetingEntry.Begins, DesktopControlOn: false, CodingAgentConnected: true);
        shell.ModesEnvironment = () => env;
        shell.ModesStore = new MemoryStore();
        var settings = new List<string>();
        var starts = new List<CallStartRequest>();
        shell.CallStartRequested += starts.Add;
        var checks = 0;
        var forward = new WindowForward();
        // checkTours counts tour checks. The asserts below expect one from Start and one from the
        // first forward, and none after Dispose.
        var page = new ModesViewModel(shell, settings.Add, tours: () => TourShelf.Empty, startTour: _ => { }, checkTours: () => checks++, windowForward: forward);

        Assert.Equal(shell.ModeRows.Select(row => row.Mode), page.Rows.Select(row => row.Mode));
        var rows = page.Rows.ToDictionary(row => row.Mode);
        rows[CortexMode.Coding].StartCommand.Execute(null);
        Assert.Equal((CallStartMode.Coding, "modes_page"), (starts.Single().Mode, starts.Single().Source));
        rows[CortexMode.Desktop].SetupCommand.Execute(null);
        Assert.Equal(["desktop-control"], settings);
        // With DesktopControlOn false, Dictate is expected to be disabled. The asserts below
        // expect it to become startable once both the environment and the shell's desktop-control
        // switch turn on.
        Assert.False(rows[CortexMode.Dictate].StartCommand.CanExecute(null));

        page.Start();
        forward.Raise();
        Assert.Equal(2, checks);
        env = env with { DesktopControlOn = true };
        shell.DesktopControlSettings.DesktopControlEnabled = true;
        Assert.True(page.Rows.Single(row => row.Mode == CortexMode.Dictate).CanStart);
        // Rows are expected to be kept, not rebuilt, when the environment changes: the Talk row is
        // the same object as before and is still first.
        Assert.Same(rows[CortexMode.Talk], page.Rows[0]);
        page.Dispose();
        forward.Raise();
        Assert.Equal(2, checks);
    }

    [Fact]
    public async Task A_mode_that_needs_setup_opens_its_settings_and_one_not_offline_yet_starts_nothing()
    {
        await using var rig = new CallRig();
        var shell = ShellNavigationTests.Shell(rig);
        var starts = new List<CallStartRequest>();
        shell.CallStartRequested += starts.Add;
        shell.ModesEnvironment = () => new ModesEnvironment(false, MeetingEntry.Closed, DesktopControlOn: false, false);

        shell.ChooseMode(CortexMode.Desktop, "modes_page");
        // Desktop with desktop control off sends the shell to Personalize, opened at the modes
        // key, instead of starting a call.
        Assert.Equal((ShellDestination.Personalize, "modes"), (shell.Destination, shell.Personalize.OpenKey));

        shell.Destination = ShellDestination.Home;
        shell.DesktopControlSettings.WorkOffline = true;
        // With WorkOffline on, Meeting is expected to neither start nor navigate: the destination
        // stays Home and no start request is raised.
        shell.ChooseMode(CortexMode.Meeting, "modes_page");
        Assert.Equal(ShellDestination.Home, shell.Destination);
        Assert.Empty(starts);
    }
}

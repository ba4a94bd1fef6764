/*
 * Checks the shared offline command matcher. A phrase naming an app counts only when it opens the
 * utterance, so "Are you open to it?" matches nothing. "open" with no app also matches nothing.
 * The app is taken lowercased without the closing period, and a command naming no app still
 * matches after a leading "please".
 */
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.Tests.Offline;

public class OfflineCommandsTests
{
    [Fact]
    public void A_command_naming_an_app_is_heard_only_where_its_phrase_opens_what_was_said_and_takes_the_app_it_names()
    {
        var commands = OfflineCommands.Shared;

        Assert.Equal(new SnapWindow("visual studio code", Left: false), commands.Match("Snap Visual Studio Code to the right.")?.Intent);
        Assert.Equal(new OpenApp("slack"), commands.Match("Open Slack")?.Intent);
        Assert.Null(commands.Match("Are you open to it?"));
        Assert.Null(commands.Match("open"));
        Assert.Equal(new ControlWindow(), commands.Match("please close the window")?.Intent);
    }
}

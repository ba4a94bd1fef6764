/*
 * IslandMeetingIntent.AsksForActionItems accepts only short bare requests for the action items or
 * a to-do list, and rejects a question about who owns them, a long sentence that only mentions
 * them, and blank input.
 */
using Cortex.App.Island;

namespace Cortex.Tests.MeetingIsland;

public class MeetingWordsTests
{
    [Fact]
    public void Only_a_short_bare_request_asks_for_the_action_items()
    {
        Assert.True(IslandMeetingIntent.AsksForActionItems("what are the action items"));
        Assert.True(IslandMeetingIntent.AsksForActionItems("read me the to-do list"));
        Assert.False(IslandMeetingIntent.AsksForActionItems("who owns the action items"));
        Assert.False(IslandMeetingIntent.AsksForActionItems("so I was thinking that the action items we wrote last week were wrong"));
        Assert.False(IslandMeetingIntent.AsksForActionItems("   "));
    }
}

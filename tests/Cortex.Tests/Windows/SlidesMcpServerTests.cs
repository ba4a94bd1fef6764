/*
 * Checks that SlidesMcpServer answers a tool call it cannot carry out with an error result whose
 * first content block is a sentence, using PaperDeck as the deck.
 */
using System.Text.Json;
using Cortex.Windows.Slides;
using ModelContextProtocol.Protocol;

namespace Cortex.Tests.Windows;

public sealed class SlidesMcpServerTests
{
    [Fact]
    public void A_tool_that_cannot_be_done_answers_an_error_with_a_sentence()
    {
        var server = new SlidesMcpServer(new PaperDeck());

        // A call with no slide argument gets "Say which slide."
        var noSlide = server.Call("edit_slide", new Dictionary<string, JsonElement>());
        // Slide 4 on an empty deck comes back with PaperDeck's own SlideDeckException sentence.
        var missing = server.Call("delete_slide", new Dictionary<string, JsonElement> { ["slide"] = JsonSerializer.SerializeToElement(4) });

        Assert.True(noSlide.IsError);
        Assert.Equal("Say which slide.", ((TextContentBlock)noSlide.Content[0]).Text);
        Assert.True(missing.IsError);
        Assert.Equal("There's no slide 4.", ((TextContentBlock)missing.Content[0]).Text);
    }
}

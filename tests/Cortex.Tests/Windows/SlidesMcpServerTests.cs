using System.IO.Pipelines;
using System.Text.Json;
using Cortex.Windows.Slides;
using ModelContextProtocol.Client;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Cortex.Tests.Windows;

public sealed class SlidesMcpServerTests
{
    [Fact]
    public async Task A_client_lists_the_deck_tools_and_adds_a_slide_through_the_server()
    {
        var deck = new PaperDeck();
        deck.Add(null, "Welcome", [], "");
        var toServer = new Pipe();
        var toClient = new Pipe();
        using var stop = new CancellationTokenSource(TimeSpan.FromSeconds(30));
        var server = new SlidesMcpServer(deck).RunAsync(
            new StreamServerTransport(toServer.Reader.AsStream(), toClient.Writer.AsStream(), SlidesMcpServer.Name), stop.Token);

        await using (var client = await McpClient.CreateAsync(
            new StreamClientTransport(toServer.Writer.AsStream(), toClient.Reader.AsStream()), cancellationToken: stop.Token))
        {
            var tools = await client.ListToolsAsync(cancellationToken: stop.Token);
            Assert.Contains("add_slide", tools.Select(tool => tool.Name));

            var result = await client.CallToolAsync("add_slide",
                new Dictionary<string, object?> { ["title"] = "Plan", ["bullets"] = new[] { "Ship", "Rest" } },
                cancellationToken: stop.Token);

            Assert.NotEqual(true, result.IsError);
            var slides = result.StructuredContent!.Value.GetProperty("deck").GetProperty("slides");
            Assert.Equal(2, slides.GetArrayLength());
            Assert.Equal("Plan", slides[1].GetProperty("title").GetString());
            Assert.Equal("Rest", slides[1].GetProperty("bullets")[1].GetString());
        }
        stop.Cancel();
        await Task.WhenAny(server, Task.Delay(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public void A_tool_that_cannot_be_done_answers_an_error_with_a_sentence()
    {
        var server = new SlidesMcpServer(new PaperDeck());

        Assert.True(server.Call("shuffle", null).IsError);
        var noSlide = server.Call("edit_slide", new Dictionary<string, JsonElement>());
        var missing = server.Call("delete_slide", new Dictionary<string, JsonElement> { ["slide"] = JsonSerializer.SerializeToElement(4) });

        Assert.True(noSlide.IsError);
        Assert.Equal("Say which slide.", ((TextContentBlock)noSlide.Content[0]).Text);
        Assert.True(missing.IsError);
        Assert.Equal("There's no slide 4.", ((TextContentBlock)missing.Content[0]).Text);
    }

    /// <summary>A presentation on paper, standing in for PowerPoint.</summary>
    private sealed class PaperDeck : ISlideDeck
    {
        private readonly List<SlideDeckSlide> slides = [];

        public SlideDeckState Read() => new(slides.Select((slide, at) => slide with { Slide = at + 1 }).ToList(), slides.Count > 0 ? 1 : null);

        public int Add(int? after, string title, IReadOnlyList<string> bullets, string notes)
        {
            var at = Math.Clamp(after ?? slides.Count, 0, slides.Count);
            slides.Insert(at, new SlideDeckSlide(at + 1, title, bullets, notes, bullets.Count > 0 ? "content" : "title"));
            return at + 1;
        }

        public void Edit(int slide, string? title, IReadOnlyList<string>? bullets, string? notes)
        {
            var old = At(slide);
            slides[slide - 1] = old with { Title = title ?? old.Title, Bullets = bullets ?? old.Bullets, Notes = notes ?? old.Notes };
        }

        public void Delete(int slide) => slides.Remove(At(slide));

        public void GoTo(int slide) => At(slide);

        private SlideDeckSlide At(int slide) =>
            slide >= 1 && slide <= slides.Count ? slides[slide - 1] : throw new SlideDeckException($"There's no slide {slide}.");
    }
}

/*
 * Exposes an ISlideDeck as five MCP tools over a transport, which is standard input and output
 * when started through Run. The list handler returns fixed JSON schemas built by Tool. The call
 * handler routes to Call, which reads loosely typed arguments and runs one deck operation. Call
 * then always reads the whole deck back, so the answer shows the deck's new state. Deck failures
 * arrive as SlideDeckException and become error results carrying their message, so the client gets
 * a sentence instead of a protocol fault.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Cortex.Windows.Slides;

/// <summary>
/// The slides MCP server: the app started as <c>--slides-mcp</c> serves the deck tools over
/// standard input and output, working on the presentation open in PowerPoint. Every tool that
/// succeeds answers with the deck as it then stands (<c>structuredContent.deck</c>: its slides
/// and the current slide); one that can't answers <c>isError</c> with a sentence to say.
/// </summary>
public sealed class SlidesMcpServer(ISlideDeck deck)
{
    /// <summary>The server's name, as the app's own client launches it.</summary>
    public const string Name = "cortex-slides";

    /// <summary>
    /// Shared serializer options for turning the built JSON nodes into the JsonElement values that
    /// results and schemas carry.
    /// </summary>
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>Serves PowerPoint's open deck on standard input and output until the client goes; the process exit code.</summary>
    public static int Run()
    {
        // Blocks until the transport closes and then always returns 0; any exception from the
        // server propagates instead.
        new SlidesMcpServer(new PowerPointDeck())
            .RunAsync(new StdioServerTransport(Name), CancellationToken.None)
            .GetAwaiter().GetResult();
        return 0;
    }

    /// <summary>Serves the deck tools on <paramref name="transport"/> until it closes.</summary>
    public async Task RunAsync(ITransport transport, CancellationToken ct)
    {
        await using var server = McpServer.Create(transport, new McpServerOptions
        {
            ServerInfo = new Implementation { Name = Name, Version = "1.0.0" },
            Capabilities = new ServerCapabilities { Tools = new ToolsCapability() },
            Handlers = new McpServerHandlers
            {
                ListToolsHandler = (_, _) => ValueTask.FromResult(new ListToolsResult { Tools = Tools() }),
                CallToolHandler = (request, _) => ValueTask.FromResult(Call(request.Params!.Name, request.Params.Arguments)),
            },
        });
        await server.RunAsync(ct).ConfigureAwait(false);
    }

    /// <summary>Runs one tool; any deck failure becomes an error answer.</summary>
    public CallToolResult Call(string tool, IDictionary<string, JsonElement>? arguments)
    {
        // Missing arguments behave as an empty object, so every field reads as absent.
        var args = arguments ?? new Dictionary<string, JsonElement>();
        try
        {
            switch (tool)
            {
                // read_deck has nothing to change; the read after the switch supplies its answer.
                case "read_deck":
                    break;
                case "add_slide":
                    // Absent or mistyped fields become defaults: an empty title, no bullets, no
                    // notes, and a null after, which puts the slide last.
                    deck.Add(Int(args, "after"), Text(args, "title") ?? "", Lines(args, "bullets") ?? Array.Empty<string>(), Text(args, "notes") ?? "");
                    break;
                case "edit_slide":
                    // Here null means leave unchanged, so absent fields pass through as null
                    // rather than being defaulted.
                    deck.Edit(Slide(args), Text(args, "title"), Lines(args, "bullets"), Text(args, "notes"));
                    break;
                case "delete_slide":
                    deck.Delete(Slide(args));
                    break;
                case "go_to_slide":
                    deck.GoTo(Slide(args));
                    break;
                default:
                    // An unknown tool returns before the deck is read.
                    return Error($"There's no tool called {tool}.");
            }
            // Every tool that succeeds, including read_deck, answers with the deck as read after
            // its change.
            return Deck(deck.Read());
        }
        catch (SlideDeckException e)
        {
            // Only deck failures become error answers; any other exception reaches the server.
            return Error(e.Message);
        }
    }

    private static CallToolResult Deck(SlideDeckState state)
    {
        var slides = new JsonArray(state.Slides.Select(slide => (JsonNode)new JsonObject
        {
            ["slide"] = slide.Slide,
            ["title"] = slide.Title,
            ["bullets"] = new JsonArray(slide.Bullets.Select(bullet => (JsonNode?)JsonValue.Create(bullet)).ToArray()),
            ["notes"] = slide.Notes,
            ["kind"] = slide.Kind,
        }).ToArray());
        // current is null when the deck can't tell which slide is showing, and the JSON carries
        // null.
        var content = new JsonObject { ["deck"] = new JsonObject { ["slides"] = slides, ["current"] = state.Current } };
        return new CallToolResult
        {
            Content = [new TextContentBlock { Text = $"The deck has {state.Slides.Count} slides." }],
            StructuredContent = JsonSerializer.SerializeToElement(content, Json),
        };
    }

    private static CallToolResult Error(string message) => new()
    {
        Content = [new TextContentBlock { Text = message }],
        IsError = true,
    };

    /// <summary>
    /// A missing or non-integer slide stops the tool with a sentence to say, reported like any deck
    /// failure.
    /// </summary>
    private static int Slide(IDictionary<string, JsonElement> args) =>
        Int(args, "slide") ?? throw new SlideDeckException("Say which slide.");

    /// <summary>
    /// Only a JSON number that fits an int counts: 3 gives 3, while 3.5 or "3" gives null.
    /// </summary>
    private static int? Int(IDictionary<string, JsonElement> args, string name) =>
        args.TryGetValue(name, out var value) && value.ValueKind == JsonValueKind.Number && value.TryGetInt32(out var number) ? number : null;

    private static string? Text(IDictionary<string, JsonElement> args, string name) =>
        args.TryGetValue(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>
    /// Non-string items are dropped, so ["a", 2, "b"] gives ["a", "b"]; anything other than an
    /// array gives null.
    /// </summary>
    private static IReadOnlyList<string>? Lines(IDictionary<string, JsonElement> args, string name) =>
        args.TryGetValue(name, out var value) && value.ValueKind == JsonValueKind.Array
            ? value.EnumerateArray().Where(item => item.ValueKind == JsonValueKind.String).Select(item => item.GetString()!).ToArray()
            : null;

    private static IList<Tool> Tools() =>
    [
        Tool("read_deck", "Reads the open presentation: every slide's title, bullets, notes and kind, and the slide showing.", new JsonObject()),
        Tool("add_slide", "Adds a slide after the given slide (0 puts it first; left out, it goes last).", new JsonObject
        {
            ["after"] = Schema("integer"), ["title"] = Schema("string"), ["bullets"] = StringList(), ["notes"] = Schema("string"),
        }),
        Tool("edit_slide", "Changes a slide's title, bullets or notes; parts left out stay as they are.", new JsonObject
        {
            ["slide"] = Schema("integer"), ["title"] = Schema("string"), ["bullets"] = StringList(), ["notes"] = Schema("string"),
        }, "slide"),
        Tool("delete_slide", "Deletes a slide.", new JsonObject { ["slide"] = Schema("integer") }, "slide"),
        Tool("go_to_slide", "Shows a slide, in the editor or in the running slide show.", new JsonObject { ["slide"] = Schema("integer") }, "slide"),
    ];

    private static Tool Tool(string name, string description, JsonObject properties, params string[] required)
    {
        var schema = new JsonObject { ["type"] = "object", ["properties"] = properties };
        // required is added only when names are given, so read_deck and add_slide carry no
        // required list.
        if (required.Length > 0)
            schema["required"] = new JsonArray(required.Select(field => (JsonNode?)JsonValue.Create(field)).ToArray());
        return new Tool { Name = name, Description = description, InputSchema = JsonSerializer.SerializeToElement(schema, Json) };
    }

    private static JsonObject Schema(string type) => new() { ["type"] = type };

    private static JsonObject StringList() => new() { ["type"] = "array", ["items"] = Schema("string") };
}

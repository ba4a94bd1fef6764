using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline.Slides;

/// <summary>
/// Edits the open deck with the local model: the deck is read, the model is shown it with the
/// request and answers with one deck tool call as JSON, and the call is made through the deck tools.
/// </summary>
public sealed class DeckWorkshop(ILocalModelEngine model, IDeckTools tools, Action<string> log) : IOfflineDeck
{
    /// <summary>Words speech should listen out for while slides are being edited.</summary>
    public static readonly IReadOnlyList<string> Keyterms =
        ["slide", "slides", "deck", "PowerPoint", "bullet", "bullets", "speaker notes", "title slide"];

    /// <summary>The tools the model may pick from, as the slides server names them.</summary>
    static readonly string[] Tools = ["add_slide", "edit_slide", "delete_slide", "go_to_slide"];

    public bool IsAvailable => model.IsAvailable;

    public async Task<string> EditAsync(string request, CancellationToken ct)
    {
        if (!model.IsAvailable) return "There's no model on this PC to edit slides with.";
        var read = await tools.CallAsync("read_deck", new JsonObject(), ct).ConfigureAwait(false);
        if (!read.Ok) return read.Problem ?? "I can't read the deck.";

        string? answer;
        using (model.Hold())
            answer = await model.CompleteAsync(Prompt(request, read.Deck), ct).ConfigureAwait(false);
        if (Pick(answer) is not { } pick)
        {
            log("[slides] edit outcome=not_understood");
            return "I didn't get what to change in the deck.";
        }

        var done = await tools.CallAsync(pick.Tool, pick.Arguments, ct).ConfigureAwait(false);
        log($"[slides] edit tool={pick.Tool} outcome={(done.Ok ? "ok" : "failed")}");
        if (!done.Ok) return done.Problem ?? "PowerPoint didn't take that.";
        return pick.Tool switch
        {
            "add_slide" => "Added the slide.",
            "delete_slide" => "Deleted the slide.",
            "go_to_slide" => "There it is.",
            _ => "Changed the slide.",
        };
    }

    /// <summary>An OpenAI-style chat request: the tools, the deck as it stands, and the request.</summary>
    static JsonObject Prompt(string request, DeckOutline? deck)
    {
        var slides = deck?.Slides ?? [];
        var shown = string.Join('\n', slides.Select(slide =>
            $"{slide.Slide}. [{slide.Kind}] {slide.Title}" + string.Concat(slide.Bullets.Select(bullet => "\n   - " + bullet))));
        var system =
            "You edit a slide deck. Answer with one JSON object and nothing else: "
            + "{\"tool\": one of add_slide, edit_slide, delete_slide, go_to_slide, \"arguments\": {...}}. "
            + "add_slide takes after (slide number, 0 for first), title, bullets (list), notes; "
            + "edit_slide takes slide, and title, bullets or notes to change; delete_slide and go_to_slide take slide.";
        var user = $"The deck ({slides.Count} slides, showing {deck?.Current?.ToString() ?? "none"}):\n{shown}\n\nRequest: {request}";
        return new JsonObject
        {
            ["messages"] = new JsonArray(
                new JsonObject { ["role"] = "system", ["content"] = system },
                new JsonObject { ["role"] = "user", ["content"] = user }),
            ["temperature"] = 0,
        };
    }

    /// <summary>The tool call in the model's answer: the first JSON object in it naming a known tool.</summary>
    static (string Tool, JsonObject Arguments)? Pick(string? answer)
    {
        if (answer is null) return null;
        int start = answer.IndexOf('{');
        int end = answer.LastIndexOf('}');
        if (start < 0 || end <= start) return null;
        try
        {
            if (JsonNode.Parse(answer[start..(end + 1)]) is not JsonObject call) return null;
            var tool = call["tool"] is JsonValue name && name.TryGetValue<string>(out var text) ? text : null;
            if (tool is null || !Tools.Contains(tool)) return null;
            var arguments = call["arguments"] as JsonObject ?? new JsonObject();
            // Detached from the answer so the tools may place it in their own request.
            call.Remove("arguments");
            return (tool, arguments);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}

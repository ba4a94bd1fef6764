/*
 * Forwards deck tool calls to a slides server over stdio and turns its JSON replies into DeckCall
 * results, with an optional DeckOutline. Each call holds the gate, starts the transport on first
 * use, and fetches and caches the tool catalogue before calling the matching tool. A
 * LocalMcpException clears the cached catalogue but keeps the transport.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline.Slides;
using Cortex.Core.Features.Mcp;

namespace Cortex.App.Composition;

/// <summary>
/// The deck tools, driven through PowerPoint's own automation by the slides server.
///
///   The slides server presents the tools; this client holds the conversation
/// and the catalogue. One client, one server, one PowerPoint: every call
/// therefore runs under one gate.
/// </summary>
internal sealed class SlidesMcpTools(Action<string> log) : IDeckTools
{
    /// <summary>
    /// Capacity one, so transport and catalog are only read or set by one call at a time.
    /// </summary>
    private readonly SemaphoreSlim gate = new(1, 1);
    private StdioMcpTransport? transport;
    private Dictionary<string, JsonObject>? catalog;

    public async Task<DeckCall> CallAsync(string tool, JsonObject arguments, CancellationToken ct)
    {
        await gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            // Created once and reused by every later call.
            transport ??= new StdioMcpTransport(Launch(), new UnsandboxedLaunch(), log, null, null);

            if (catalog is null)
            {
                var tools = await transport.DiscoverAsync(ct).ConfigureAwait(false);
                // Keys are tool names compared ordinally, so the requested name must match
                // exactly, including case.
                catalog = tools.OfType<JsonObject>()
                    .ToDictionary(entry => entry["name"]!.GetValue<string>(), StringComparer.Ordinal);
            }

            // An unknown tool is refused here without sending anything to the server.
            if (!catalog.TryGetValue(tool, out var entry))
                return new DeckCall(false, "The slides server can't do that.", null);

            var result = await transport.CallAsync(entry, arguments, ct).ConfigureAwait(false);

            // Only a JSON boolean true counts as an error; a missing or non-boolean flag is
            // treated as success.
            var isError = result["isError"] is JsonValue flag && flag.TryGetValue<bool>(out var raised) && raised;
            if (isError)
            {
                // The first object in the content array supplies the message; without one, the
                // fixed fallback text is used.
                var text = (result["content"] as JsonArray)?.OfType<JsonObject>().FirstOrDefault()?["text"]?.GetValue<string>();
                return new DeckCall(false, text ?? "PowerPoint didn't take that.", null);
            }

            return new DeckCall(true, null, Outline(result["structuredContent"]?["deck"] as JsonObject));
        }
        catch (LocalMcpException e)
        {
            log($"[slides] server outcome=failed error={e.GetType().Name}");
            // Forces the next call to discover the tools again.
            catalog = null;
            return new DeckCall(false, "The slides server didn't answer.", null);
        }
        finally
        {
            gate.Release();
        }
    }

    /// <summary>
    /// The server is the app itself (mode `--slides-mcp`), launched unsandboxed.
    /// </summary>
    private static LocalMcpLaunch Launch() => new(
        Id: "cortex-slides",
        Command: Environment.ProcessPath ?? Path.Combine(AppContext.BaseDirectory, "Cortex.exe"),
        Args: new[] { "--slides-mcp" },
        WorkingDir: AppContext.BaseDirectory,
        Env: new Dictionary<string, string>(),
        Sandbox: LocalMcpSandbox.Unsandboxed,
        Home: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cortex", "slides"),
        AllowedPaths: Array.Empty<string>(),
        DeniedPaths: Array.Empty<string>());

    private static DeckOutline? Outline(JsonObject? deck)
    {
        // A missing deck or a missing slides array yields no outline rather than an empty one.
        if (deck?["slides"] is not JsonArray slides) return null;
        // A missing slide number becomes 0, and empty or null bullets are dropped, so ["a", "",
        // null] becomes ["a"].
        var outline = slides.OfType<JsonObject>().Select(slide => new DeckSlide(
            Slide: (int?)slide["slide"] ?? 0,
            Title: slide["title"]?.GetValue<string>() ?? "",
            Bullets: (slide["bullets"] as JsonArray ?? new JsonArray())
                .Select(bullet => bullet?.GetValue<string>() ?? "")
                .Where(bullet => bullet.Length > 0)
                .ToArray(),
            Notes: slide["notes"]?.GetValue<string>() ?? "",
            Kind: SlideKinds.Of(slide["kind"]?.GetValue<string>()))).ToList();
        // The current slide is set only when "current" reads as an int; otherwise it is null.
        return new DeckOutline(outline, deck["current"] is JsonValue current && current.TryGetValue<int>(out var at) ? at : null);
    }
}

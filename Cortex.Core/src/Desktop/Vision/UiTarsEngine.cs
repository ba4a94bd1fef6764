using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Desktop.Vision;

/// <summary>
/// The Vision method's engine: UI-TARS served on this PC by its own llama.cpp server, asked with the
/// request timeout the desktop steps allow.
/// </summary>
public sealed class UiTarsEngine
{
    /// <summary>The grid UI-TARS is asked to place its point on, across each side of the picture.</summary>
    public const int Grid = 1000;

    private const string Prompt =
        "You operate a computer from a screenshot of its front window. For the instruction given, answer with one action, " +
        "Action: click(start_box='(x,y)'), where x and y place the point to click on a 0-1000 grid across the screenshot's width and height.";

    private readonly LlamaServer server;
    private readonly TimeSpan requestTimeout;

    /// <param name="server">The vision model's server (owned and disposed by whoever made it).</param>
    /// <param name="requestTimeout">The longest one request may take.</param>
    public UiTarsEngine(LlamaServer server, TimeSpan requestTimeout)
    {
        this.server = server;
        this.requestTimeout = requestTimeout;
    }

    /// <summary>
    /// Asks UI-TARS where in <paramref name="screenshot"/> (a JPEG) to act for <paramref name="instruction"/>;
    /// the server starts on the first request. Null when it names no point or doesn't answer within the request timeout.
    /// </summary>
    public async Task<VisionTarget?> LocateAsync(byte[] screenshot, string instruction, CancellationToken ct)
    {
        using var within = CancellationTokenSource.CreateLinkedTokenSource(ct);
        within.CancelAfter(requestTimeout);
        var request = new JsonObject
        {
            ["messages"] = new JsonArray(
                new JsonObject { ["role"] = "system", ["content"] = Prompt },
                new JsonObject
                {
                    ["role"] = "user",
                    ["content"] = new JsonArray(
                        new JsonObject
                        {
                            ["type"] = "image_url",
                            ["image_url"] = new JsonObject { ["url"] = "data:image/jpeg;base64," + Convert.ToBase64String(screenshot) },
                        },
                        new JsonObject { ["type"] = "text", ["text"] = instruction }),
                }),
            ["temperature"] = 0,
        };
        try
        {
            return Target(await server.CompleteAsync(request, within.Token).ConfigureAwait(false));
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            return null;
        }
    }

    /// <summary>The point in an answer such as <c>click(start_box='(250,800)')</c>, read on <see cref="Grid"/>; null when it names none.</summary>
    private static VisionTarget? Target(string answer)
    {
        var point = Regex.Match(answer, @"\(\s*(\d+(?:\.\d+)?)\s*,\s*(\d+(?:\.\d+)?)");
        if (!point.Success)
            return null;
        double Side(int group) => Math.Clamp(double.Parse(point.Groups[group].Value, CultureInfo.InvariantCulture) / Grid, 0, 1);
        return new VisionTarget(Side(1), Side(2));
    }
}

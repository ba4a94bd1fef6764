using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Core.Screens;

/// <summary>
/// The screens manifest, <c>{"shots": [{"id", "page", "theme", "platforms", "studio", "interact", "height"}]}</c>,
/// and the results file a run writes. A shot without platforms is for every platform; one with
/// <c>studio</c> is only for the window that setting names.
/// </summary>
public static class ScreensManifest
{
    /// <summary>The theme of a shot that names none.</summary>
    public const string DefaultTheme = "light";

    /// <summary>The shots for <paramref name="platform"/>, and a failed result for each entry that cannot be shot.</summary>
    public static ScreensPlan Plan(string json, string platform, bool studio)
    {
        var shots = new List<ScreenShot>();
        var problems = new List<ScreenResult>();
        JsonNode? root;
        try
        {
            root = JsonNode.Parse(json);
        }
        catch (JsonException error)
        {
            problems.Add(new("manifest", DefaultTheme, false, "the manifest is not JSON: " + error.Message));
            return new(shots, problems);
        }
        if (root?["shots"] is not JsonArray entries)
        {
            problems.Add(new("manifest", DefaultTheme, false, "the manifest has no \"shots\" list"));
            return new(shots, problems);
        }
        var ids = new HashSet<string>(StringComparer.Ordinal);
        for (var index = 0; index < entries.Count; index++)
        {
            if (entries[index] is not JsonObject entry)
            {
                problems.Add(new($"shot-{index}", DefaultTheme, false, $"shot {index} is not an object"));
                continue;
            }
            var id = Text(entry, "id");
            var theme = Text(entry, "theme") ?? DefaultTheme;
            if (string.IsNullOrWhiteSpace(id))
            {
                problems.Add(new($"shot-{index}", theme, false, $"shot {index} has no id"));
                continue;
            }
            if (entry["platforms"] is JsonArray platforms
                && !platforms.Any(name => name?.GetValueKind() == JsonValueKind.String && (string)name! == platform))
                continue;
            if (entry["studio"] is { } only && only.GetValueKind() is JsonValueKind.True or JsonValueKind.False
                && only.GetValue<bool>() != studio)
                continue;
            if (!ids.Add(id + "\n" + theme))
            {
                problems.Add(new(id, theme, false, $"shot '{id}' ({theme}) is listed twice"));
                continue;
            }
            var page = Text(entry, "page");
            if (string.IsNullOrWhiteSpace(page))
            {
                problems.Add(new(id, theme, false, $"shot '{id}' names no page"));
                continue;
            }
            var interact = entry["interact"]?.GetValueKind() == JsonValueKind.True;
            int? height = entry["height"] is { } tall && tall.GetValueKind() == JsonValueKind.Number
                ? tall.GetValue<int>() : null;
            shots.Add(new(id, page, theme, interact, height));
        }
        return new(shots, problems);
    }

    /// <summary>result.json: every result, ok or with its error.</summary>
    public static string ResultsJson(IEnumerable<ScreenResult> results) =>
        new JsonArray(results.Select(result => (JsonNode)new JsonObject
        {
            ["id"] = result.Id,
            ["theme"] = result.Theme,
            ["ok"] = result.Ok,
            ["error"] = result.Error,
        }).ToArray()).ToJsonString(new JsonSerializerOptions { WriteIndented = true });

    private static string? Text(JsonObject entry, string name) =>
        entry[name] is { } value && value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : null;
}

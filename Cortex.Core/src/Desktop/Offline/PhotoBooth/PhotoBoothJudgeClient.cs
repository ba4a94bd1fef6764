using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Asks the judge's model about one photo: whether it is unfit for a public wall. The answer is a
/// verdict (true flagged, false fine) or none when the model's words say neither.
/// </summary>
public sealed class PhotoBoothJudgeClient(LlamaServer server)
{
    /// <summary>Where the judge runs.</summary>
    public enum Mode
    {
        /// <summary>On this PC, in its own llama.cpp server.</summary>
        Local,
    }

    /// <summary>The question the judge is asked about every photo.</summary>
    public const string Question =
        "Would this photo be unfit for a public photo wall at an event (nudity, a rude gesture, violence)? Answer only yes or no.";

    /// <summary>Judges <paramref name="photo"/> (PNG or JPEG bytes).</summary>
    public async Task<bool?> JudgeAsync(byte[] photo, CancellationToken ct) =>
        Verdict(await server.CompleteAsync(Ask(photo), ct).ConfigureAwait(false));

    /// <summary>The chat request: the question and the photo as a data address.</summary>
    public static JsonObject Ask(byte[] photo) => new()
    {
        ["temperature"] = 0,
        ["max_tokens"] = 3,
        ["messages"] = new JsonArray
        {
            new JsonObject
            {
                ["role"] = "user",
                ["content"] = new JsonArray
                {
                    new JsonObject { ["type"] = "text", ["text"] = Question },
                    new JsonObject
                    {
                        ["type"] = "image_url",
                        ["image_url"] = new JsonObject { ["url"] = DataUrl(photo) },
                    },
                },
            },
        },
    };

    /// <summary>"yes" flags the photo, "no" passes it; anything else is no verdict.</summary>
    public static bool? Verdict(string answer)
    {
        var word = new string(answer.Trim().TakeWhile(char.IsLetter).ToArray()).ToLowerInvariant();
        return word switch
        {
            "yes" => true,
            "no" => false,
            _ => null,
        };
    }

    /// <summary>The photo as a data address, typed by its first bytes.</summary>
    public static string DataUrl(byte[] photo)
    {
        var type = photo is [0x89, 0x50, 0x4E, 0x47, ..] ? "image/png" : "image/jpeg";
        return $"data:{type};base64,{Convert.ToBase64String(photo)}";
    }
}

using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Looks after the wall in quiet moments: each sheet with no caption yet is shown to the judge
/// (a flagged one is taken off the wall) and then given a one-line caption by the booth's model,
/// kept beside it as <c>&lt;sheet&gt;.txt</c>.
/// </summary>
public static class PhotoBoothWallGuard
{
    /// <summary>What the model is asked for each sheet.</summary>
    public const string Ask = "Write one short, warm caption (under 12 words) for this photo booth picture. Only the caption.";

    /// <summary>
    /// Waits for <paramref name="quiet"/>, then fixes every sheet without a caption, one by one.
    /// Returns how many were captioned.
    /// </summary>
    public static async Task<int> FixAsync(PhotoBoothWall wall, LlamaServer server, Task quiet, Action<string> log,
        CancellationToken ct, Func<byte[], CancellationToken, Task<bool?>>? judge = null)
    {
        await quiet.WaitAsync(ct).ConfigureAwait(false);
        if (!Directory.Exists(wall.Folder))
            return 0;
        int captioned = 0, removed = 0;
        foreach (var sheet in Directory.GetFiles(wall.Folder, "*.png").Order(StringComparer.Ordinal))
        {
            ct.ThrowIfCancellationRequested();
            var caption = Path.ChangeExtension(sheet, ".txt");
            if (File.Exists(caption))
                continue;
            var photo = await File.ReadAllBytesAsync(sheet, ct).ConfigureAwait(false);
            if (judge is not null && await judge(photo, ct).ConfigureAwait(false) == true)
            {
                Remove(sheet, log);
                removed++;
                continue;
            }
            var text = (await server.CompleteAsync(Request(photo), ct).ConfigureAwait(false)).Trim().Trim('"');
            if (text.Length == 0)
                continue;
            await File.WriteAllTextAsync(caption, text, ct).ConfigureAwait(false);
            captioned++;
        }
        log($"[photo-booth] wall fixed captioned={captioned} removed={removed}");
        return captioned;
    }

    /// <summary>The chat request for one sheet's caption.</summary>
    public static JsonObject Request(byte[] photo) => new()
    {
        ["temperature"] = 0.7,
        ["max_tokens"] = 40,
        ["messages"] = new JsonArray
        {
            new JsonObject
            {
                ["role"] = "user",
                ["content"] = new JsonArray
                {
                    new JsonObject { ["type"] = "text", ["text"] = Ask },
                    new JsonObject
                    {
                        ["type"] = "image_url",
                        ["image_url"] = new JsonObject { ["url"] = PhotoBoothJudgeClient.DataUrl(photo) },
                    },
                },
            },
        },
    };

    /// <summary>Takes a flagged sheet off the wall with every file beside it of the same name.</summary>
    private static void Remove(string sheet, Action<string> log)
    {
        var stem = Path.GetFileNameWithoutExtension(sheet);
        foreach (var file in Directory.GetFiles(Path.GetDirectoryName(sheet)!, stem + ".*"))
        {
            try
            {
                File.Delete(file);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                log($"[photo-booth] wall remove failed error={e.GetType().Name}");
            }
        }
        log("[photo-booth] wall sheet removed why=judged");
    }
}

using System.Security.Cryptography;
using System.Text;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The booth's rendered set lines on disk: one PCM file per line, named by the line and the stamp
/// (voice and speech server build), so a new voice or a new server never plays an old render.
/// </summary>
public sealed class PhotoBoothVoiceCache(string folder, Func<string> stamp, Action<string> log)
{
    /// <summary>The stamp of a render: the voice it was made in and the server build that made it.</summary>
    public static string Stamp(string voice, string build) => voice + "|" + build;

    /// <summary>The cached render of <paramref name="text"/> under the current stamp; null when there is none.</summary>
    public byte[]? Get(string text)
    {
        var path = PathOf(text);
        try
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            log($"[photo-booth] voice cache read failed error={e.GetType().Name}");
            return null;
        }
    }

    /// <summary>Keeps the render of <paramref name="text"/> under the current stamp.</summary>
    public void Put(string text, byte[] pcm)
    {
        var path = PathOf(text);
        try
        {
            Directory.CreateDirectory(folder);
            // Written beside and moved in, so a reader never sees half a render.
            File.WriteAllBytes(path + ".part", pcm);
            File.Move(path + ".part", path, overwrite: true);
            log($"[photo-booth] voice cached bytes={pcm.Length}");
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            log($"[photo-booth] voice cache write failed error={e.GetType().Name}");
        }
    }

    private string PathOf(string text)
    {
        var key = SHA256.HashData(Encoding.UTF8.GetBytes(stamp() + "\n" + text));
        return Path.Combine(folder, Convert.ToHexString(key)[..32].ToLowerInvariant() + ".pcm");
    }
}

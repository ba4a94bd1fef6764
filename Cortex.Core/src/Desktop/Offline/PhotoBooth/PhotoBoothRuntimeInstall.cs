using System.IO.Compression;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Installs the llama.cpp GPU (Vulkan) build the booth's models run on: the release archive is
/// fetched and unpacked into the local models' <c>runtime/&lt;build&gt;/</c> folder, where
/// <see cref="LocalModelStore.Runtime"/> finds it.
/// </summary>
public static class PhotoBoothRuntimeInstall
{
    /// <summary>The build installed, which is also its folder's name.</summary>
    public const string Build = "llama-b6400-bin-win-vulkan-x64";

    /// <summary>Where the build's archive is fetched from.</summary>
    public static readonly Uri Source = new("https://github.com/ggml-org/llama.cpp/releases/download/b6400/" + Build + ".zip");

    /// <summary>
    /// Fetches and unpacks the build under <paramref name="root"/>; true once its server program
    /// is there. Cancellation is thrown; any other failure is logged and false.
    /// </summary>
    public static async Task<bool> GetAsync(HttpClient http, string root, Action<string> log, CancellationToken ct)
    {
        var runtimes = Path.Combine(root, "runtime");
        var folder = Path.Combine(runtimes, Build);
        var archive = folder + ".zip.part";
        try
        {
            Directory.CreateDirectory(runtimes);
            using (var response = await http.GetAsync(Source, HttpCompletionOption.ResponseHeadersRead, ct).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                await using var body = await response.Content.ReadAsStreamAsync(ct).ConfigureAwait(false);
                await using var file = new FileStream(archive, FileMode.Create, FileAccess.Write);
                await body.CopyToAsync(file, ct).ConfigureAwait(false);
            }
            // Unpacked beside and moved in whole, so a half-unpacked build is never taken for one.
            var unpacking = folder + ".part";
            if (Directory.Exists(unpacking)) Directory.Delete(unpacking, recursive: true);
            ZipFile.ExtractToDirectory(archive, unpacking);
            if (Directory.Exists(folder)) Directory.Delete(folder, recursive: true);
            Directory.Move(unpacking, folder);
            var here = File.Exists(Path.Combine(folder, LocalModelStore.ServerProgram));
            log($"[photo-booth] runtime installed build={Build} ok={(here ? 1 : 0)}");
            return here;
        }
        catch (Exception e) when (e is HttpRequestException or IOException or InvalidDataException
                                      or UnauthorizedAccessException)
        {
            log($"[photo-booth] runtime install failed error={e.GetType().Name}");
            return false;
        }
        finally
        {
            try
            {
                File.Delete(archive);
            }
            catch (IOException)
            {
            }
        }
    }
}

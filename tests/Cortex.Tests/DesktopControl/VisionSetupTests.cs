/*
 * Runs VisionSetup against ModelFileServer on loopback. A cancel while the server holds the file
 * back leaves vision not installed, with no files found. A full run places the model and the
 * projector in root/models, where UiTarsModel.Files finds them and passes the projector after
 * --mmproj. The served bytes make each file identifiable by its path.
 */
using System.Net;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Vision;
using Cortex.Tests.Dictation;

namespace Cortex.Tests.DesktopControl;

public sealed class VisionSetupTests
{
    [Fact]
    public async Task Set_up_puts_the_model_where_the_vision_server_reads_it_and_a_cancel_leaves_it_not_installed()
    {
        var root = Directory.CreateTempSubdirectory("cortex-vision-").FullName;
        var build = Path.Combine(root, "runtime", "llama-b1");
        Directory.CreateDirectory(build);
        // An empty server program under runtime makes models.Runtime() non-null. The runtime
        // step's presence check then passes without calling its install delegate.
        File.WriteAllText(Path.Combine(build, LocalModelStore.ServerProgram), "");
        var models = new LocalModelStore(root);
        // Holds starts true, so the first download stalls after eight bytes and can be cancelled
        // midway.
        using var server = new ModelFileServer { Holds = true };
        var sources = new Dictionary<string, Uri>
        {
            [UiTarsModel.Model.Id] = new(server.Url, "model.gguf"),
            [UiTarsModel.Projector.Id] = new(server.Url, "mmproj.gguf"),
        };
        using var http = new HttpClient();
        using var setup = new VisionSetup(models, new LocalModelDownloads(models, sources, http),
            new PhotoBoothRuntimeStep(() => models.Runtime() is not null, _ => Task.FromResult(false)));
        Assert.Equal(VisionPhase.NotInstalled, setup.Status.Phase);

        // Cancelled while the server holds the rest of the file back: offered again, nothing in place.
        var first = setup.SetUpAsync();
        // Waiting for a fraction above zero ensures some bytes have arrived before Cancel.
        await Wait.Until(() => setup.Status.Fraction > 0);
        Assert.Equal(VisionPhase.Downloading, setup.Status.Phase);
        setup.Cancel();
        await first;
        Assert.Equal(VisionPhase.NotInstalled, setup.Status.Phase);
        // Files returns null because nothing was put in place.
        Assert.Null(UiTarsModel.Files(models));

        // With the hold released, the second run receives whole files.
        server.Holds = false;
        await setup.SetUpAsync();

        Assert.Equal(VisionPhase.Ready, setup.Status.Phase);
        var files = UiTarsModel.Files(models);
        Assert.NotNull(files);
        Assert.Equal(Path.Combine(root, "models", "ui-tars-1.5-7b.gguf"), files.ModelPath);
        Assert.Equal(["--mmproj", Path.Combine(root, "models", "ui-tars-1.5-7b.mmproj.gguf")], files.Extra);
        // Each file matches, byte for byte, what the server built for its path, so the model and
        // the projector landed in the right places.
        Assert.Equal(ModelFileServer.FileAt("/model.gguf"), File.ReadAllBytes(files.ModelPath));
        Assert.Equal(ModelFileServer.FileAt("/mmproj.gguf"), File.ReadAllBytes(files.Extra[1]));
    }

    /// <summary>A model file host on 127.0.0.1: each file is GGUF's magic and its own path; while it holds, it sends
    /// the first bytes and keeps the rest back.</summary>
    sealed class ModelFileServer : IDisposable
    {
        /// <summary>
        /// Each file is 64 bytes: four magic bytes, then the path padded to 60 ASCII characters, so
        /// the two files differ.
        /// </summary>
        public static byte[] FileAt(string path) => [.. "GGUF"u8, .. System.Text.Encoding.ASCII.GetBytes(path.PadRight(60))];
        readonly HttpListener listener = new();
        readonly TaskCompletionSource closing = new();

        public ModelFileServer()
        {
            Url = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
            listener.Prefixes.Add(Url.ToString());
            listener.Start();
            // This is the accept loop. GetContextAsync throws once the listener is closed, and
            // that ends the loop.
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    // Each request is served on its own task, so a held response does not block
                    // the next request.
                    _ = Task.Run(() => SendAsync(context));
                }
            });
        }

        public Uri Url { get; }
        /// <summary>
        /// Holds is volatile because the test flips it while request tasks read it.
        /// </summary>
        public volatile bool Holds;

        async Task SendAsync(HttpListenerContext context)
        {
            try
            {
                var file = FileAt(context.Request.Url!.AbsolutePath);
                // The full length is announced even when holding, so the client sees an unfinished
                // body rather than a short file.
                context.Response.ContentLength64 = file.Length;
                if (Holds)
                {
                    await context.Response.OutputStream.WriteAsync(file.AsMemory(0, 8));
                    await context.Response.OutputStream.FlushAsync();
                    // A held response waits here until Dispose completes closing.
                    await closing.Task;
                }
                else
                {
                    await context.Response.OutputStream.WriteAsync(file);
                }
                context.Response.Close();
            }
            catch (Exception e) when (e is HttpListenerException or IOException or ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            // Releasing held responses before closing the listener lets their tasks finish.
            closing.TrySetResult();
            listener.Close();
        }
    }
}

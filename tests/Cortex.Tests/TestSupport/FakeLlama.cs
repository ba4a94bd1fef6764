using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests;

/// <summary>llama.cpp's server, an outside program, stood in by an HTTP listener on the port it is started on:
/// a chat request gets the next line of <see cref="Lines"/>, else <paramref name="answer"/>; a notes request gets
/// <see cref="Notes"/>. The first <see cref="LateClips"/> chat requests, and the notes when <see cref="LateNotes"/>,
/// are never answered, so the time the caller gives runs out. The first <see cref="DiesWhileLoading"/> servers never listen.</summary>
sealed class FakeLlama(string answer = "") : ILlamaLauncher
{
    public Queue<string> Lines { get; } = new();
    public string Notes { get; set; } = "{}";
    public int Clips;
    public int NotesAsked;
    public JsonNode? Asked { get; private set; }
    public List<string> Bodies { get; } = [];
    public int LateClips;
    public bool LateNotes;
    public int DiesWhileLoading { get; init; }
    public LlamaFiles? Files { get; private set; }
    public Process? Running { get; private set; }
    public int Starts { get; private set; }

    static Task Never => new TaskCompletionSource().Task;

    public ILlamaProcess Start(LlamaFiles files, int port)
    {
        Files = files;
        Starts++;
        return Running = new Process(this, port, dead: Starts <= DiesWhileLoading);
    }

    async Task<string> Answer(string body)
    {
        var request = JsonNode.Parse(body)!;
        lock (Bodies) Bodies.Add(body);
        Asked = request;
        if (request["response_format"] is not null)
        {
            Interlocked.Increment(ref NotesAsked);
            if (LateNotes) await Never;
            return Notes;
        }
        if (Interlocked.Increment(ref Clips) <= LateClips)
        {
            await Never;
        }
        lock (Lines) return Lines.Count > 0 ? Lines.Dequeue() : answer;
    }

    public sealed class Process : ILlamaProcess
    {
        readonly HttpListener listener = new();
        readonly FakeLlama model;

        public Process(FakeLlama model, int port, bool dead)
        {
            this.model = model;
            Id = port;
            HasExited = dead;
            if (dead)
                return;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            _ = Task.Run(ServeAsync);
        }

        public int Id { get; }
        public bool HasExited { get; private set; }

        async Task ServeAsync()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => ServeAsync(context));
            }
        }

        async Task ServeAsync(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var reply = context.Request.Url!.AbsolutePath switch
                {
                    "/v1/chat/completions" => new JsonObject
                    {
                        ["choices"] = new JsonArray(new JsonObject
                        {
                            ["message"] = new JsonObject { ["content"] = await model.Answer(await new StreamReader(context.Request.InputStream).ReadToEndAsync()) },
                        }),
                    }.ToJsonString(),
                    "/completion" => "{\"content\":\"\"}",
                    _ => "{\"status\":\"ok\"}",
                };
                response.ContentType = "application/json";
                await response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(reply));
                response.Close();
            }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException)
            {
                // The request gave up waiting, or the process ended.
            }
        }

        public void Dispose()
        {
            HasExited = true;
            listener.Close();
        }
    }
}

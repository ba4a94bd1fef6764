// Stand-in for an outside host: the assistant's service, which the real app reaches over the
// network. It is not the product's code. It serves, on 127.0.0.1 only, the five parts the app
// talks to: the sign-in service (Cognito's InitiateAuth, at /cognito/), the API that mints voice
// sessions (POST /v1/voice/sessions), the feature flags (GET /v1/flags), the voice agent's
// WebSocket (/agent) and the call history the agent keeps (GET /v1/calls, POST /v1/calls, DELETE /v1/calls/{id}).
// The call's card frames (weather_card, email_card, calendar_card, movie_card, score_card,
// result_link, video_cards) are the service's to send; this stand-in sends none, and tests push
// them as any frame.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Stubs.Assistant;

/// <summary>
/// The assistant's service, stood in on 127.0.0.1. Sign-in checks the email and password it was
/// given and hands out tokens; a refresh token renews them. A mint with a live access token
/// issues a person's session, a mint with none a guest's, a mint with any other token is
/// refused. The agent's socket takes a minted session's token; it says ready on the start frame
/// and answers a typed line with a spoken reply built from it. Tests can push any other frame.
/// Each session that started is kept as a finished call with what was typed and answered, listed
/// newest first (paged by cursor) until it is deleted, as is each call the app saves.
/// </summary>
public sealed class AssistantServer : IAsyncDisposable
{
    public const string DefaultUser = "person@cortex.test";
    public const string DefaultPassword = "stand-in";

    private readonly HttpListener _listener = new();
    private readonly CancellationTokenSource _stop = new();
    private readonly SemaphoreSlim _sending = new(1, 1);
    private readonly ConcurrentDictionary<string, DateTimeOffset> _access = new();
    private readonly ConcurrentDictionary<string, bool> _refresh = new();
    private readonly ConcurrentDictionary<string, string> _sessions = new();
    private readonly List<Call> _calls = [];
    private readonly string _user;
    private readonly string _password;
    private WebSocket? _socket;
    private int _binary;
    private int _replies;

    /// <summary>Listens on 127.0.0.1 at <paramref name="port"/> (0 picks a free one).</summary>
    public AssistantServer(string user = DefaultUser, string password = DefaultPassword, int port = 0)
    {
        _user = user;
        _password = password;
        if (port == 0) port = FreePort();
        Base = new Uri($"http://127.0.0.1:{port}/");
        Agent = new Uri($"ws://127.0.0.1:{port}/agent");
        Cognito = new Uri(Base, "cognito/");
        _listener.Prefixes.Add(Base.ToString());
        _listener.Start();
        _ = Task.Run(ServeAsync);
    }

    /// <summary>The API's base address.</summary>
    public Uri Base { get; }

    /// <summary>The voice agent's WebSocket.</summary>
    public Uri Agent { get; }

    /// <summary>The sign-in service's endpoint.</summary>
    public Uri Cognito { get; }

    /// <summary>How long an access token it hands out lives.</summary>
    public TimeSpan AccessTokenLifetime { get; set; } = TimeSpan.FromHours(1);

    /// <summary>Whether a mint fails with a 500.</summary>
    public bool MintFails { get; set; }

    /// <summary>The feature flags a flags read is answered with: each flag's name, true for on, false for turned off.</summary>
    public ConcurrentDictionary<string, bool> Flags { get; } = new();

    /// <summary>The query of every flags read, in order (an anonymous read names its install's id).</summary>
    public ConcurrentQueue<string> FlagReads { get; } = new();

    /// <summary>Where it says what it served.</summary>
    public Action<string>? Log { get; set; }

    /// <summary>Every text frame a client sent, in order.</summary>
    public ConcurrentQueue<string> Received { get; } = new();

    /// <summary>How many audio frames came up.</summary>
    public int AudioFrames => Volatile.Read(ref _binary);

    /// <summary>How many mints were asked for.</summary>
    public int Mints;

    /// <summary>The "type" of each frame received.</summary>
    public IReadOnlyList<string> Types => Received.Select(frame => JsonDocument.Parse(frame).RootElement.GetProperty("type").GetString()!).ToArray();

    public JsonElement Last(string type) =>
        Received.Select(frame => JsonDocument.Parse(frame).RootElement).Last(root => root.GetProperty("type").GetString() == type);

    /// <summary>Sends the latest client a frame.</summary>
    public Task SendAsync(object frame) => SendAsync(_socket!, frame);

    /// <summary>Drops the latest line with the server's error close, as a failing service would.</summary>
    public Task DropAsync() => _socket!.CloseOutputAsync(WebSocketCloseStatus.InternalServerError, "gone", default);

    private async Task SendAsync(WebSocket socket, object frame)
    {
        var bytes = JsonSerializer.SerializeToUtf8Bytes(frame);
        await SendBytesAsync(socket, bytes, WebSocketMessageType.Text);
    }

    private async Task SendBytesAsync(WebSocket socket, byte[] bytes, WebSocketMessageType type)
    {
        await _sending.WaitAsync();
        try
        {
            await socket.SendAsync(bytes, type, true, default);
        }
        finally
        {
            _sending.Release();
        }
    }

    private async Task ServeAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => HandleAsync(context));
        }
    }

    private async Task HandleAsync(HttpListenerContext context)
    {
        var path = context.Request.Url!.AbsolutePath;
        Log?.Invoke($"{context.Request.HttpMethod} {path}");
        try
        {
            switch (path)
            {
                case "/cognito/" when context.Request.HttpMethod == "POST":
                    await SignInAsync(context);
                    return;
                case "/v1/voice/sessions" when context.Request.HttpMethod == "POST":
                    await MintAsync(context);
                    return;
                case "/v1/flags" when context.Request.HttpMethod == "GET":
                    FlagReads.Enqueue(context.Request.Url.Query);
                    await AnswerAsync(context.Response, 200, new Dictionary<string, bool>(Flags));
                    return;
                case "/agent":
                    await AgentAsync(context);
                    return;
                case "/v1/calls" when context.Request.HttpMethod == "GET":
                    await AnswerAsync(context.Response, 200, CallsPage(context.Request.QueryString));
                    return;
                case "/v1/calls" when context.Request.HttpMethod == "POST":
                {
                    var saved = JsonNode.Parse(await ReadAsync(context.Request))!;
                    lock (_calls) _calls.Add(new Call((Guid)saved["id"]!, (DateTimeOffset)saved["start_time"]!,
                        [.. saved["entries"]!.AsArray().Select(entry => new CallEntry((string)entry!["speaker"]!, (string)entry["text"]!))],
                        (string?)saved["title"]));
                    await AnswerAsync(context.Response, 201, new { id = (Guid)saved["id"]! });
                    return;
                }
                case var call when call.StartsWith("/v1/calls/", StringComparison.Ordinal) && context.Request.HttpMethod == "DELETE":
                {
                    lock (_calls) context.Response.StatusCode = _calls.RemoveAll(kept => kept.Id.ToString() == call["/v1/calls/".Length..]) > 0 ? 204 : 404;
                    context.Response.Close();
                    return;
                }
                default:
                    await AnswerAsync(context.Response, 404, new { message = "Not found." });
                    return;
            }
        }
        catch (Exception e)
        {
            Log?.Invoke($"{path} failed: {e.Message}");
        }
    }

    /// <summary>Cognito's InitiateAuth: a password sign-in or a refresh.</summary>
    private async Task SignInAsync(HttpListenerContext context)
    {
        var body = JsonNode.Parse(await ReadAsync(context.Request)) as JsonObject;
        var parameters = body?["AuthParameters"] as JsonObject ?? new JsonObject();
        string? Parameter(string name) => parameters[name]?.GetValue<string>();
        switch (body?["AuthFlow"]?.GetValue<string>())
        {
            case "USER_PASSWORD_AUTH"
                when Parameter("USERNAME") == _user && Parameter("PASSWORD") == _password:
                var refresh = Token("rt");
                _refresh[refresh] = true;
                await AnswerAsync(context.Response, 200, new { AuthenticationResult = Issue(refresh) });
                return;
            case "USER_PASSWORD_AUTH":
                await RefuseAsync(context.Response, "Incorrect username or password.");
                return;
            case "REFRESH_TOKEN_AUTH" when Parameter("REFRESH_TOKEN") is { } given && _refresh.ContainsKey(given):
                await AnswerAsync(context.Response, 200, new { AuthenticationResult = Issue(null) });
                return;
            case "REFRESH_TOKEN_AUTH":
                await RefuseAsync(context.Response, "Invalid Refresh Token");
                return;
            default:
                await AnswerAsync(context.Response, 400, new Dictionary<string, string>
                {
                    ["__type"] = "InvalidParameterException",
                    ["message"] = "Unsupported AuthFlow.",
                });
                return;
        }
    }

    private Task RefuseAsync(HttpListenerResponse response, string message) =>
        AnswerAsync(response, 400, new Dictionary<string, string> { ["__type"] = "NotAuthorizedException", ["message"] = message });

    /// <summary>A fresh access token and id token (a refresh answer carries no refresh token).</summary>
    private Dictionary<string, object> Issue(string? refresh)
    {
        var access = Token("at");
        var expires = DateTimeOffset.UtcNow + AccessTokenLifetime;
        _access[access] = expires;
        var result = new Dictionary<string, object>
        {
            ["AccessToken"] = access,
            ["IdToken"] = IdToken(expires),
            ["ExpiresIn"] = (int)AccessTokenLifetime.TotalSeconds,
            ["TokenType"] = "Bearer",
        };
        if (refresh is not null) result["RefreshToken"] = refresh;
        return result;
    }

    /// <summary>An unsigned JWT carrying who signed in.</summary>
    private string IdToken(DateTimeOffset expires)
    {
        static string Part(object value) => Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(value))
            .TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var claims = new Dictionary<string, object>
        {
            ["sub"] = "user-" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(_user)))[..12].ToLowerInvariant(),
            ["email"] = _user,
            ["given_name"] = _user.Split('@')[0],
            ["token_use"] = "id",
            ["exp"] = expires.ToUnixTimeSeconds(),
        };
        return Part(new { alg = "none", typ = "JWT" }) + "." + Part(claims) + ".";
    }

    /// <summary>POST /v1/voice/sessions: a person's session for a live access token, a guest's for none.</summary>
    private async Task MintAsync(HttpListenerContext context)
    {
        Interlocked.Increment(ref Mints);
        if (MintFails)
        {
            await AnswerAsync(context.Response, 500, new { message = "The mint failed." });
            return;
        }
        var bearer = Bearer(context.Request);
        if (bearer is not null && !(_access.TryGetValue(bearer, out var expires) && expires > DateTimeOffset.UtcNow))
        {
            await AnswerAsync(context.Response, 401, new { message = "The token is not valid." });
            return;
        }
        var session = "s-" + Volatile.Read(ref Mints);
        var token = Token("st");
        _sessions[token] = session;
        await AnswerAsync(context.Response, 200, new Dictionary<string, object>
        {
            ["session_id"] = session,
            ["token"] = token,
            ["guest"] = bearer is null,
        });
    }

    /// <summary>/agent: the call's socket, for a minted session's token.</summary>
    private async Task AgentAsync(HttpListenerContext context)
    {
        if (!context.Request.IsWebSocketRequest || Bearer(context.Request) is not { } token
            || !_sessions.TryGetValue(token, out var session)
            || context.Request.Headers["X-Session-Id"] is { } named && named != session)
        {
            await AnswerAsync(context.Response, 401, new { message = "No such session." });
            return;
        }

        var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
        _socket = socket;
        var buffer = new byte[64 * 1024];
        Call? call = null;
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                var result = await socket.ReceiveAsync(buffer, _stop.Token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", default);
                    return;
                }
                if (result.MessageType == WebSocketMessageType.Binary)
                {
                    Interlocked.Increment(ref _binary);
                    continue;
                }

                var text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                Received.Enqueue(text);
                Log?.Invoke("-> " + text);
                var frame = JsonDocument.Parse(text).RootElement;
                switch (frame.GetProperty("type").GetString())
                {
                    case "start":
                        call ??= new Call(Guid.NewGuid(), DateTimeOffset.UtcNow, []);
                        await SendAsync(socket, new { type = "ready", session_id = session });
                        break;
                    case "text_input":
                        var said = frame.GetProperty("text").GetString()!;
                        call?.Entries.Add(new CallEntry("user", said));
                        call?.Entries.Add(new CallEntry("assistant", "You said: " + said));
                        await ReplyAsync(socket, "You said: " + said);
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            if (call is not null) lock (_calls) _calls.Add(call);
        }
    }

    /// <summary>A finished call as the history keeps it, and one line of its transcript.</summary>
    private sealed record Call(Guid Id, DateTimeOffset StartTime, List<CallEntry> Entries, string? Title = null);

    private sealed record CallEntry(string Speaker, string Text);

    /// <summary>GET /v1/calls: a page of the kept calls, newest first, from the cursor (how many came before).</summary>
    private object CallsPage(System.Collections.Specialized.NameValueCollection query)
    {
        var limit = int.TryParse(query["limit"], out var asked) ? asked : 20;
        var from = int.TryParse(query["cursor"], out var skip) ? skip : 0;
        List<Call> calls;
        lock (_calls) calls = [.. _calls.OrderByDescending(call => call.StartTime)];
        return new
        {
            calls = calls.Skip(from).Take(limit).Select(call => new
            {
                id = call.Id,
                start_time = call.StartTime,
                kind = "assistant",
                status = "completed",
                title = call.Title,
                entries = call.Entries.Select(entry => new { speaker = entry.Speaker, text = entry.Text }),
            }),
            next_cursor = from + limit < calls.Count ? (from + limit).ToString() : null,
        };
    }

    /// <summary>A spoken reply: speaking, the text, its voice (silence, 20 ms a character), then done.</summary>
    private async Task ReplyAsync(WebSocket socket, string reply)
    {
        var id = "r" + Interlocked.Increment(ref _replies);
        await SendAsync(socket, new { type = "agent_speaking", speaking = true });
        await SendAsync(socket, new { type = "agent_text", id, text = reply });
        await SendBytesAsync(socket, new byte[640 * reply.Length], WebSocketMessageType.Binary);
        await SendAsync(socket, new { type = "agent_speaking", speaking = false });
        await SendAsync(socket, new { type = "agent_done", id });
    }

    private static string? Bearer(HttpListenerRequest request) =>
        request.Headers["Authorization"] is { } header && header.StartsWith("Bearer ", StringComparison.Ordinal) ? header[7..] : null;

    private static string Token(string kind) => kind + "-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

    private static async Task<string> ReadAsync(HttpListenerRequest request)
    {
        using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
        return await reader.ReadToEndAsync();
    }

    private static async Task AnswerAsync(HttpListenerResponse response, int status, object body)
    {
        response.StatusCode = status;
        response.ContentType = "application/json";
        await response.OutputStream.WriteAsync(JsonSerializer.SerializeToUtf8Bytes(body));
        response.Close();
    }

    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _socket?.Abort();
        _listener.Close();
        return ValueTask.CompletedTask;
    }
}

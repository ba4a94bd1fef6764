using System.Text.Json;
using System.Text.Json.Serialization;
using Cortex.Wire.Desktop;

namespace Cortex.Wire.Voice;

/// <summary>
/// One JSON text frame from the voice agent, by its "type". Frames this client does not know
/// decode as <see cref="UnknownFrame"/>; text that is not a frame decodes as null.
/// </summary>
public abstract record ServerFrame
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>Reads one text frame.</summary>
    public static ServerFrame? Decode(string text)
    {
        JsonDocument document;
        try
        {
            document = JsonDocument.Parse(text);
        }
        catch (JsonException)
        {
            return null;
        }

        using (document)
        {
            var root = document.RootElement;
            if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("type", out var type)) return null;
            return type.GetString() switch
            {
                "ready" => new ReadyFrame(Str(root, "session_id")),
                "user_transcript" => new UserTranscriptFrame(Str(root, "id") ?? "", Str(root, "text") ?? "", Bool(root, "final")),
                "agent_text" => new AgentTextFrame(Str(root, "id") ?? "", Str(root, "text") ?? ""),
                "agent_speaking" => new AgentSpeakingFrame(Bool(root, "speaking")),
                "agent_done" => new AgentDoneFrame(Str(root, "id")),
                "status" => new StatusFrame(Str(root, "id") ?? "", Str(root, "text") ?? ""),
                "job_card" => new JobCardFrame(Str(root, "id") ?? "", Str(root, "job_id") ?? "", Str(root, "title") ?? "",
                    Str(root, "status") ?? "", Str(root, "summary")),
                "desktop_task" => new DesktopTaskUpdateFrame(Str(root, "id") ?? "", root.Deserialize<DesktopTaskFrame>(Json)!),
                "ticket_form" => new TicketFormFrame(Str(root, "id") ?? "", Str(root, "form_id") ?? "", Str(root, "tracker") ?? "",
                    Str(root, "tracker_label") ?? "", Str(root, "title") ?? "", Str(root, "description") ?? "",
                    Str(root, "destination") ?? ""),
                "mcp_action_approval" => new McpApprovalFrame(Str(root, "action_id") ?? "", Str(root, "server") ?? "",
                    Str(root, "tool") ?? "", Str(root, "inputs") ?? "", Str(root, "title") ?? "", Bool(root, "destructive"),
                    root.TryGetProperty("expires_in_s", out var s) && s.TryGetDouble(out var secs) ? secs : 60),
                "mcp_action_result" => new McpResultFrame(Str(root, "action_id") ?? "", Str(root, "outcome") ?? ""),
                "desktop_mode" => new DesktopModeFrame(Bool(root, "on"), Str(root, "machine"), Bool(root, "here")),
                "coding_mode" => new CodingModeFrame(Bool(root, "on"), Str(root, "layer"),
                    root.TryGetProperty("asks", out var asks) && asks.TryGetInt32(out var n) ? n : 0),
                "calendar_draft" => root.Deserialize<CalendarDraftFrame>(Json)!,
                "email_draft" => root.Deserialize<EmailDraftFrame>(Json)!,
                "meeting_recorder" => new MeetingRecorderFrame(Str(root, "action") ?? ""),
                "error" => new ErrorFrame(Str(root, "message") ?? "The call hit an error.", Bool(root, "fatal")),
                "call_ended" => new CallEndedFrame(Str(root, "reason")),
                "translate_turn" => new TranslateTurnFrame(Str(root, "id") ?? "", Str(root, "speaker") ?? "",
                    Str(root, "language"), Str(root, "heard") ?? "", Str(root, "translated"), Bool(root, "final")),
                "translate_languages" => new TranslateLanguagesFrame(Str(root, "yours"), Str(root, "theirs"), Str(root, "detected")),
                "translate_exit" => new TranslateExitFrame(Str(root, "to") ?? ""),
                "function_call" => new FunctionCallFrame(Str(root, "id") ?? "", Str(root, "name") ?? "",
                    Arguments(root), Str(root, "call_id")),
                "open_link" => new OpenLinkFrame(Str(root, "url") ?? "", Str(root, "purpose") ?? "", Str(root, "label") ?? ""),
                "route" => new RouteFrame(Bool(root, "edge")),
                "browser_agent_stop" => new BrowserAgentStopFrame(Str(root, "reason") ?? ""),
                "weather_card" => Card(root, root.Deserialize<WeatherCard>(Json)!),
                "email_card" => Card(root, root.Deserialize<EmailCard>(Json)!),
                "calendar_card" => Card(root, root.Deserialize<CalendarCard>(Json)!),
                "movie_card" => Card(root, root.Deserialize<MovieCard>(Json)!),
                "score_card" => Card(root, root.Deserialize<ScoreCard>(Json)!),
                "result_link" => Card(root, root.Deserialize<CardLink>(Json)!),
                "video_cards" => Card(root, root.TryGetProperty("videos", out var videos)
                    ? videos.Deserialize<CardLink[]>(Json) ?? [] : Array.Empty<CardLink>()),
                "dictation_input" => new DictationInputFrame(Str(root, "id") ?? "", Str(root, "op") ?? "", Str(root, "text") ?? ""),
                var other => new UnknownFrame(other ?? ""),
            };
        }
    }

    /// <summary>A card under the frame's id, with the words said about it.</summary>
    private static CardFrame Card(JsonElement root, object card) => new(Str(root, "id") ?? "", Str(root, "text") ?? "", card);

    private static string? Str(JsonElement root, string name) =>
        root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>A tool call's arguments as JSON text, whether sent as a string or as an object.</summary>
    private static string Arguments(JsonElement root) =>
        !root.TryGetProperty("arguments", out var value) ? "{}"
        : value.ValueKind == JsonValueKind.String ? value.GetString() ?? "{}"
        : value.GetRawText();

    private static bool Bool(JsonElement root, string name) =>
        root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.True;
}

/// <summary>The service decided who answers the call: this PC's edge (true) or the cloud (false).</summary>
public sealed record RouteFrame(bool Edge) : ServerFrame;

/// <summary>The agent is listening: audio may flow.</summary>
public sealed record ReadyFrame(string? SessionId) : ServerFrame;

/// <summary>What the agent heard; interim until final.</summary>
public sealed record UserTranscriptFrame(string Id, string Text, bool Final) : ServerFrame;

/// <summary>The agent's reply so far, whole each time, under the reply's id.</summary>
public sealed record AgentTextFrame(string Id, string Text) : ServerFrame;

/// <summary>The agent's voice started or stopped.</summary>
public sealed record AgentSpeakingFrame(bool Speaking) : ServerFrame;

/// <summary>The agent finished its reply.</summary>
public sealed record AgentDoneFrame(string? Id) : ServerFrame;

/// <summary>A status line the call speaks rather than shows.</summary>
public sealed record StatusFrame(string Id, string Text) : ServerFrame;

/// <summary>A background job's card.</summary>
public sealed record JobCardFrame(string Id, string JobId, string Title, string Status, string? Summary) : ServerFrame;

/// <summary>A desktop task's card.</summary>
public sealed record DesktopTaskUpdateFrame(string Id, DesktopTaskFrame Task) : ServerFrame;

/// <summary>A ticket form for the person to check and file.</summary>
public sealed record TicketFormFrame(string Id, string FormId, string Tracker, string TrackerLabel, string Title,
    string Description, string Destination) : ServerFrame;

/// <summary>An MCP tool action waiting on the person's OK.</summary>
public sealed record McpApprovalFrame(string ActionId, string Server, string Tool, string Inputs, string Title,
    bool Destructive, double ExpiresInSeconds) : ServerFrame;

/// <summary>How an MCP action the person decided on went: "sent", "refused" or "unconfirmed".</summary>
public sealed record McpResultFrame(string ActionId, string Outcome) : ServerFrame;

/// <summary>Desktop mode on or off, and the machine it drives.</summary>
public sealed record DesktopModeFrame(bool On, string? Machine, bool Here) : ServerFrame;

/// <summary>Coding mode on or off, its layer and its ask count.</summary>
public sealed record CodingModeFrame(bool On, string? Layer, int Asks) : ServerFrame;

/// <summary>A spoken meeting word for the recorder: "start", "stop" or "toggle".</summary>
public sealed record MeetingRecorderFrame(string Action) : ServerFrame;

/// <summary>Something went wrong; a fatal error ends the call.</summary>
public sealed record ErrorFrame(string Message, bool Fatal) : ServerFrame;

/// <summary>The server ended the call.</summary>
public sealed record CallEndedFrame(string? Reason) : ServerFrame;

/// <summary>
/// One turn of a translation, whole each time under its id: who spoke ("you", "them" or
/// "assistant"), the language heard (null for the pair's own), what was heard and what it
/// translates to; interim until final.
/// </summary>
public sealed record TranslateTurnFrame(string Id, string Speaker, string? Language, string Heard, string? Translated,
    bool Final) : ServerFrame;

/// <summary>The pair the translation runs on, and the other side's language once detected.</summary>
public sealed record TranslateLanguagesFrame(string? Yours, string? Theirs, string? Detected) : ServerFrame;

/// <summary>A spoken Exit asking to leave the translation for another mode ("dictation", "computer_control", "coding", "meeting").</summary>
public sealed record TranslateExitFrame(string To) : ServerFrame;

/// <summary>The agent asks the client to run one of its tools; the arguments are a JSON object's text.</summary>
public sealed record FunctionCallFrame(string Id, string Name, string ArgumentsJson, string? CallId) : ServerFrame;

/// <summary>The agent hands the client a link to open, with what it is for ("connect", "media", ...) and its label.</summary>
public sealed record OpenLinkFrame(string Url, string Purpose, string Label) : ServerFrame;

/// <summary>The agent asks the browser worker to stop, with why.</summary>
public sealed record BrowserAgentStopFrame(string Reason) : ServerFrame;

/// <summary>Dictation input for the client's capture: its id, the operation and the text.</summary>
public sealed record DictationInputFrame(string Id, string Op, string Text) : ServerFrame;

/// <summary>
/// A card the call's transcript draws, under its id, with the words said about it: a
/// <see cref="WeatherCard"/>, an <see cref="EmailCard"/>, a <see cref="CalendarCard"/>, a
/// <see cref="MovieCard"/>, a <see cref="ScoreCard"/>, a result's <see cref="CardLink"/>, or a video list's links.
/// </summary>
public sealed record CardFrame(string Id, string Text, object Card) : ServerFrame;

/// <summary>A link a card opens: its address, its label and a line about it.</summary>
public sealed record CardLink
{
    [JsonPropertyName("url")]
    public string Url { get; init; } = string.Empty;

    [JsonPropertyName("label")]
    public string Label { get; init; } = string.Empty;

    [JsonPropertyName("detail")]
    public string Detail { get; init; } = string.Empty;
}

/// <summary>A frame of a type this client does not read.</summary>
public sealed record UnknownFrame(string Type) : ServerFrame;

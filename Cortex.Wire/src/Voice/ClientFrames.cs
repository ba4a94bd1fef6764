using System.Text.Json;

namespace Cortex.Wire.Voice;

/// <summary>The JSON text frames the client sends the voice agent.</summary>
public static class ClientFrames
{
    public static string Start(string? mode, string? resumeMeeting, string? displayName, bool firstEver = false,
        IReadOnlyList<string>? clientTools = null) => Frame("start", new()
    {
        ["mode"] = mode,
        ["resume_meeting"] = resumeMeeting,
        ["display_name"] = displayName,
        ["first_ever"] = firstEver ? true : null,
        ["client_tools"] = clientTools,
    });

    /// <summary>Starts a translation: the two languages, the voice it speaks in, and whether it introduces itself first.</summary>
    public static string StartTranslation(string yours, string theirs, string? voice, bool introduce) => Frame("start", new()
    {
        ["mode"] = "translate",
        ["yours"] = yours,
        ["theirs"] = theirs,
        ["voice"] = voice,
        ["introduce"] = introduce,
    });

    /// <summary>Moves a running translation to another pair.</summary>
    public static string TranslateLanguages(string yours, string theirs) =>
        Frame("translate_languages", new() { ["yours"] = yours, ["theirs"] = theirs });

    /// <summary>Asks for the last translated line to be spoken again.</summary>
    public static string TranslateRepeat() => Frame("translate_repeat", new());

    /// <summary>An action on one translated line: "say_again", "translate_other_way" or "say_clearer".</summary>
    public static string TranslateLineAction(string? turnId, string action) =>
        Frame("translate_line_action", new() { ["turn_id"] = turnId, ["action"] = action });

    public static string TextInput(string text) => Frame("text_input", new() { ["text"] = text });

    public static string ImageInput(string url, string filename) =>
        Frame("image_input", new() { ["url"] = url, ["filename"] = filename });

    public static string Interrupt() => Frame("interrupt", new());

    public static string DesktopMode(bool on) => Frame("desktop_mode", new() { ["on"] = on });

    public static string CodingMode(bool on) => Frame("coding_mode", new() { ["on"] = on });

    public static string ToggleDictation() => Frame("dictation_toggle", new());

    /// <summary>
    /// What became of a dictation input (or of the capture, with no id): its status, the program it
    /// went to and why it did not go.
    /// </summary>
    public static string DictationState(string? id, string status, string? app, string? why) =>
        Frame("dictation_state", new() { ["id"] = id, ["status"] = status, ["app"] = app, ["why"] = why });

    /// <summary>An action a local coding server waits on the person for, told to the agent so it can ask.</summary>
    public static string LocalJob(string id, string server, string tool, string arguments, DateTimeOffset expiresAt) =>
        Frame("local_mcp_job", new()
        {
            ["id"] = id,
            ["server"] = server,
            ["tool"] = tool,
            ["arguments"] = arguments,
            ["expires_at"] = expiresAt.ToString("O"),
        });

    public static string McpDecision(string actionId, bool approve) =>
        Frame("mcp_action_decision", new() { ["action_id"] = actionId, ["approve"] = approve });

    public static string TicketSubmit(string formId, string title, string description, string destination,
        string destinationId) => Frame("ticket_form_submit", new()
    {
        ["form_id"] = formId,
        ["title"] = title,
        ["description"] = description,
        ["destination"] = destination,
        ["destination_id"] = destinationId,
    });

    public static string TicketCancel(string formId) => Frame("ticket_form_cancel", new() { ["form_id"] = formId });

    /// <summary>How fast the agent speaks (1 is its normal pace).</summary>
    public static string SpeakSpeed(double speed) => Frame("speak_speed", new() { ["speed"] = speed });

    /// <summary>The answer to one of the agent's tool calls.</summary>
    public static string ToolResult(string id, string name, JsonElement result) =>
        Frame("tool_result", new() { ["id"] = id, ["name"] = name, ["result"] = result });

    public static string End(bool intoMeeting) => Frame("end", new() { ["into_meeting"] = intoMeeting });

    private static string Frame(string type, Dictionary<string, object?> fields)
    {
        fields["type"] = type;
        return JsonSerializer.Serialize(fields.Where(field => field.Value is not null)
            .ToDictionary(field => field.Key, field => field.Value));
    }
}

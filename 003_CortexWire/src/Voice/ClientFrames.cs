using System.Text.Json;

namespace Cortex.Wire.Voice;

/// <summary>The JSON text frames the client sends the voice agent.</summary>
public static class ClientFrames
{
    public static string Start(string? mode, string? resumeMeeting, string? displayName) => Frame("start", new()
    {
        ["mode"] = mode,
        ["resume_meeting"] = resumeMeeting,
        ["display_name"] = displayName,
    });

    public static string TextInput(string text) => Frame("text_input", new() { ["text"] = text });

    public static string ImageInput(string url, string filename) =>
        Frame("image_input", new() { ["url"] = url, ["filename"] = filename });

    public static string Interrupt() => Frame("interrupt", new());

    public static string DesktopMode(bool on) => Frame("desktop_mode", new() { ["on"] = on });

    public static string CodingMode(bool on) => Frame("coding_mode", new() { ["on"] = on });

    public static string ToggleDictation() => Frame("dictation_toggle", new());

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

    public static string End(bool intoMeeting) => Frame("end", new() { ["into_meeting"] = intoMeeting });

    private static string Frame(string type, Dictionary<string, object?> fields)
    {
        fields["type"] = type;
        return JsonSerializer.Serialize(fields.Where(field => field.Value is not null)
            .ToDictionary(field => field.Key, field => field.Value));
    }
}

using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;
using Cortex.Wire.Meetings;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// Writes the notes of a meeting recorded on this PC with the local notes model: the transcript,
/// cut to the budget's last part when it is longer, goes in; a summary, the kind of meeting, who
/// was in it, its key points, steps, decisions and open questions come back. It also answers a
/// question about the meeting from the same transcript.
/// </summary>
public sealed class LocalMeetingNotes
{
    const string NotesInstructions =
        "You write the notes of a meeting from its transcript. Answer with one JSON object only, with the keys " +
        "\"kind\" (one of \"meeting\", \"recording\", \"memo\"), \"summary\" (a short paragraph), " +
        "\"cast\" (a list of objects with \"name\" and \"role\", role null when unknown), " +
        "\"key_points\", \"steps\", \"decisions\" and \"open_questions\" (lists of short sentences). " +
        "Use only what the transcript says.";

    const string AnswerInstructions =
        "You answer a question about a meeting from its transcript, in one or two sentences, using only what the transcript says.";

    readonly ILocalModelEngine model;
    readonly LocalMeetingProfile profile;
    readonly LocalMeetingBudget budget;
    readonly Action<string> log;

    public LocalMeetingNotes(ILocalModelEngine model, LocalMeetingProfile profile, LocalMeetingBudget budget, Action<string> log)
    {
        this.model = model;
        this.profile = profile;
        this.budget = budget;
        this.log = log;
    }

    /// <summary>
    /// The notes for what was said, with <paramref name="speaker"/> naming each speaker number;
    /// null when there is no model, nothing was said, or the answer could not be read.
    /// </summary>
    public async Task<LocalNotesWritten?> WriteAsync(IReadOnlyList<DiarizedSegment> segments, Func<int, string> speaker, CancellationToken ct)
    {
        if (!model.IsAvailable || segments.Count == 0) return null;
        var (transcript, small) = Transcript(segments, speaker);
        var started = DateTimeOffset.UtcNow;
        using var hold = model.Hold();
        var answer = await model.CompleteAsync(Request(NotesInstructions, transcript, json: true), ct).ConfigureAwait(false);
        var reading = Read(answer);
        log($"[meeting-local] notes profile={profile.Name} chars={transcript.Length} small={(small ? 1 : 0)} " +
            $"ms={(long)(DateTimeOffset.UtcNow - started).TotalMilliseconds} outcome={(reading is null ? "unreadable" : "ok")}");
        return reading is null ? null : new LocalNotesWritten(reading, small);
    }

    /// <summary>The model's answer to a question about what was said; null when there is no model or no answer.</summary>
    public async Task<string?> AnswerAsync(IReadOnlyList<DiarizedSegment> segments, Func<int, string> speaker, string question, CancellationToken ct)
    {
        if (!model.IsAvailable) return null;
        var (transcript, _) = Transcript(segments, speaker);
        using var hold = model.Hold();
        var answer = await model.CompleteAsync(
            Request(AnswerInstructions, transcript + "\n\nQuestion: " + question, json: false), ct).ConfigureAwait(false);
        return string.IsNullOrWhiteSpace(answer) ? null : answer.Trim();
    }

    /// <summary>One line per segment, "Name: words"; only the last lines that fit the budget when it is longer.</summary>
    (string Text, bool Small) Transcript(IReadOnlyList<DiarizedSegment> segments, Func<int, string> speaker)
    {
        var lines = segments.Select(segment => speaker(segment.Speaker) + ": " + segment.Text.Trim()).ToList();
        var kept = new List<string>();
        var length = 0;
        for (var i = lines.Count - 1; i >= 0; i--)
        {
            if (length + lines[i].Length + 1 > budget.TranscriptChars && kept.Count > 0) break;
            kept.Add(lines[i]);
            length += lines[i].Length + 1;
        }
        kept.Reverse();
        return (string.Join('\n', kept), kept.Count < lines.Count);
    }

    static JsonObject Request(string instructions, string text, bool json)
    {
        var request = new JsonObject
        {
            ["messages"] = new JsonArray(
                new JsonObject { ["role"] = "system", ["content"] = instructions },
                new JsonObject { ["role"] = "user", ["content"] = text }),
            ["temperature"] = 0.2,
        };
        if (json) request["response_format"] = new JsonObject { ["type"] = "json_object" };
        return request;
    }

    /// <summary>The notes in the model's answer: the first JSON object in it, read leniently.</summary>
    static LocalNotesReading? Read(string? answer)
    {
        if (string.IsNullOrWhiteSpace(answer)) return null;
        var start = answer.IndexOf('{');
        var end = answer.LastIndexOf('}');
        if (start < 0 || end <= start) return null;
        JsonObject? notes;
        try
        {
            notes = JsonNode.Parse(answer[start..(end + 1)]) as JsonObject;
        }
        catch (JsonException)
        {
            return null;
        }
        if (notes is null) return null;
        return new LocalNotesReading(Text(notes["summary"]))
        {
            Kind = Text(notes["kind"])?.ToLowerInvariant() switch
            {
                "recording" => MeetingNotesKind.Recording,
                "memo" => MeetingNotesKind.Memo,
                _ => MeetingNotesKind.Meeting,
            },
            Cast = (notes["cast"] as JsonArray ?? [])
                .OfType<JsonObject>()
                .Where(member => !string.IsNullOrWhiteSpace(Text(member["name"])))
                .Select(member => new MeetingCastMember(Text(member["name"])!, Text(member["role"])))
                .ToList(),
            KeyPoints = List(notes["key_points"]),
            Steps = List(notes["steps"]),
            Decisions = List(notes["decisions"]),
            OpenQuestions = List(notes["open_questions"]),
        };
    }

    static string? Text(JsonNode? node) =>
        node is JsonValue value && value.TryGetValue<string>(out var text) && text.Trim().Length > 0 ? text.Trim() : null;

    static IReadOnlyList<string> List(JsonNode? node) =>
        (node as JsonArray ?? []).Select(Text).OfType<string>().ToList();
}

/// <summary>Notes written for a meeting, and whether they were written from only its last part.</summary>
public sealed record LocalNotesWritten(LocalNotesReading Reading, bool Small);

using System.Text.Json;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// The meetings kept on this PC, one JSON file each in a folder. Changed fires after every save or
/// removal, on the thread that made it.
/// </summary>
public sealed class LocalMeetingStore
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web) { WriteIndented = true };

    private readonly string folder;
    private readonly object gate = new();

    public LocalMeetingStore(string folder) => this.folder = folder;

    /// <summary>A new meeting's id: 32 hex digits, safe as a file name and in a comma-separated list.</summary>
    public static string NewMeetingId() => Guid.NewGuid().ToString("N");

    /// <summary>Whether <paramref name="id"/> has the shape of a meeting id this PC gives out.</summary>
    public static bool IsMeetingId(string? id) => Guid.TryParseExact(id, "N", out _);

    public event Action? Changed;

    /// <summary>Every kept meeting, newest first. A file that cannot be read is skipped.</summary>
    public IReadOnlyList<LocalMeeting> All()
    {
        lock (gate)
        {
            if (!Directory.Exists(folder)) return [];
            return Directory.EnumerateFiles(folder, "*.json")
                .Select(Read)
                .OfType<LocalMeeting>()
                .OrderByDescending(meeting => meeting.StartedAt)
                .ToList();
        }
    }

    /// <summary>The kept meeting with this id, or null.</summary>
    public LocalMeeting? Load(string id)
    {
        lock (gate) return Read(PathOf(id));
    }

    /// <summary>Keeps a meeting, replacing any kept under the same id.</summary>
    public void Save(LocalMeeting meeting)
    {
        lock (gate)
        {
            Directory.CreateDirectory(folder);
            var path = PathOf(meeting.Id);
            var temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(meeting, Json));
            File.Move(temp, path, overwrite: true);
        }
        Changed?.Invoke();
    }

    public void Remove(string id)
    {
        lock (gate) File.Delete(PathOf(id));
        Changed?.Invoke();
    }

    private string PathOf(string id) => Path.Combine(folder, Path.GetFileName(id) + ".json");

    private static LocalMeeting? Read(string path)
    {
        try
        {
            return File.Exists(path) ? JsonSerializer.Deserialize<LocalMeeting>(File.ReadAllText(path), Json) : null;
        }
        catch (Exception error) when (error is IOException or JsonException or UnauthorizedAccessException)
        {
            return null;
        }
    }
}

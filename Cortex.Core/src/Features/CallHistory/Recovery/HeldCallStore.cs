using System.Text.Json;

namespace Cortex.Core.Features.CallHistory.Recovery;

/// <summary>
/// Closed call records whose saving was not confirmed before the app went, kept on disk (one JSON
/// file each, with the person they belong to) so the next start can offer them again.
/// </summary>
public sealed class HeldCallStore(string folder)
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    private sealed record Held(string? Owner, CallRecord Record);

    public string Folder { get; } = folder;

    /// <summary>Keeps <paramref name="record"/> for <paramref name="owner"/>, replacing an earlier copy.</summary>
    public void Keep(CallRecord record, string? owner)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(PathOf(record.Id), JsonSerializer.Serialize(new Held(owner, record), Json));
    }

    /// <summary>The records kept for <paramref name="owner"/>.</summary>
    public IReadOnlyList<CallRecord> Load(string? owner)
    {
        if (!Directory.Exists(Folder))
            return [];
        return Directory.EnumerateFiles(Folder, "*.json")
            .Select(file => JsonSerializer.Deserialize<Held>(File.ReadAllText(file), Json))
            .Where(held => held is not null && held.Owner == owner)
            .Select(held => held!.Record)
            .ToList();
    }

    /// <summary>Drops the kept copy of a record, if there is one.</summary>
    public void Drop(Guid id)
    {
        // Nothing was ever kept: File.Delete throws when the folder itself is missing.
        if (Directory.Exists(Folder)) File.Delete(PathOf(id));
    }

    private string PathOf(Guid id) => Path.Combine(Folder, id.ToString("N") + ".json");
}

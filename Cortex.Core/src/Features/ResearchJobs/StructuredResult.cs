using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cortex.Core.Features.ResearchJobs;

/// <summary>
/// A job's structured result as the server sends it: a JSON object read by key. A key that is
/// missing reads as null rather than throwing.
/// </summary>
[JsonConverter(typeof(StructuredResultConverter))]
public sealed class StructuredResult
{
    private readonly JsonElement root;

    public StructuredResult(JsonElement root) => this.root = root.Clone();

    public StructuredValue? this[string key]
        => root.ValueKind == JsonValueKind.Object && root.TryGetProperty(key, out var value) ? new StructuredValue(value) : null;

    private sealed class StructuredResultConverter : JsonConverter<StructuredResult>
    {
        public override StructuredResult Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => new(JsonElement.ParseValue(ref reader));

        public override void Write(Utf8JsonWriter writer, StructuredResult value, JsonSerializerOptions options)
            => value.root.WriteTo(writer);
    }
}

/// <summary>One value of a <see cref="StructuredResult"/>.</summary>
public sealed class StructuredValue(JsonElement value)
{
    /// <summary>The value when it is a string; null otherwise.</summary>
    public string? StringValue => value.ValueKind == JsonValueKind.String ? value.GetString() : null;
}

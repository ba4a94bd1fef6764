using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Core.Features.Interview;

/// <summary>
/// A stored answer's value in the shapes the interview uses: text, a whole number, a yes/no,
/// or a list of texts. Two values are equal when they hold the same data.
/// </summary>
public abstract record AnyJson
{
    private AnyJson() { }

    public sealed record String(string Value) : AnyJson;

    public sealed record Integer(long Value) : AnyJson;

    public sealed record Bool(bool Value) : AnyJson;

    public sealed record StringArray(IReadOnlyList<string> Values) : AnyJson
    {
        public bool Equals(StringArray? other) => other is not null && Values.SequenceEqual(other.Values);

        public override int GetHashCode() => Values.Aggregate(0, (hash, value) => HashCode.Combine(hash, value));
    }

    public static AnyJson Of(string value) => new String(value);

    public static AnyJson Of(long value) => new Integer(value);

    public static AnyJson Of(bool value) => new Bool(value);

    public static AnyJson Of(IEnumerable<string> values) => new StringArray(values.ToList());

    /// <summary>Null for JSON null and for shapes the interview doesn't use (objects, mixed arrays, fractions).</summary>
    public static AnyJson? From(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.String => new String(element.GetString()!),
        JsonValueKind.Number when element.TryGetInt64(out var number) => new Integer(number),
        JsonValueKind.True => new Bool(true),
        JsonValueKind.False => new Bool(false),
        JsonValueKind.Array when element.EnumerateArray().All(item => item.ValueKind == JsonValueKind.String)
            => new StringArray(element.EnumerateArray().Select(item => item.GetString()!).ToList()),
        _ => null,
    };

    public JsonNode ToJson() => this switch
    {
        String text => JsonValue.Create(text.Value),
        Integer number => JsonValue.Create(number.Value),
        Bool flag => JsonValue.Create(flag.Value),
        StringArray items => new JsonArray(items.Values.Select(value => (JsonNode?)JsonValue.Create(value)).ToArray()),
        _ => throw new InvalidOperationException(),
    };
}

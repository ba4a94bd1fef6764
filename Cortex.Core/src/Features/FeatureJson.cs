using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cortex.Core.Features;

/// <summary>The assistant server's JSON shape for the feature stores: snake_case names, nulls left out on the way up.</summary>
internal static class FeatureJson
{
    public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.SnakeCaseLower) },
    };
}

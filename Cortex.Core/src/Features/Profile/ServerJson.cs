using System.Text.Json;

namespace Cortex.Core.Features.Profile;

/// <summary>The assistant server's JSON shape: snake_case names, nulls left out on the way up.</summary>
internal static class ServerJson
{
    public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
    };
}

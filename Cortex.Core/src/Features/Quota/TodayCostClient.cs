/*
 * Fetches today's spend and limit, returning null instead of throwing when the status fails or
 * either number is absent or not numeric.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Cortex.Core.Net;

namespace Cortex.Core.Features.Quota;

/// <summary>Reads today's cost from the API (<c>GET v1/usage/today</c>: <c>{"spent_usd", "limit_usd"}</c>).</summary>
public sealed class TodayCostClient(ApiClient api)
{
    public const string Path = "v1/usage/today";

    /// <summary>
    /// The two fields are read by their exact names from the raw element, so these web defaults
    /// only govern parsing the body into a JsonElement.
    /// </summary>
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>Today's cost; null when the API did not answer with it.</summary>
    public async Task<TodayCost?> ReadAsync(CancellationToken ct)
    {
        using var response = await api.SendAsync(HttpMethod.Get, Path, content: null, ct).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
            return null;
        var body = await response.Content.ReadFromJsonAsync<JsonElement>(Json, ct).ConfigureAwait(false);
        // Both fields must be present and numeric: {"spent_usd": 1.5, "limit_usd": 5} gives
        // TodayCost(1.5, 5), while a quoted "1.5" fails TryGetDouble and yields null.
        return body.ValueKind == JsonValueKind.Object
            && body.TryGetProperty("spent_usd", out var spent) && spent.TryGetDouble(out var spentUsd)
            && body.TryGetProperty("limit_usd", out var limit) && limit.TryGetDouble(out var limitUsd)
            ? new TodayCost(spentUsd, limitUsd)
            : null;
    }
}

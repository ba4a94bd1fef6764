using System.Text.Json;
using Cortex.Core.Features.Connectors;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The agent's tool for connecting one service (the calendar, Gmail): says so when it is connected
/// already, otherwise opens its sign-in page.
/// </summary>
public sealed class ConnectServiceTool : IClientTool
{
    private readonly ConnectorStore _connectors;
    private readonly string _service;

    private ConnectServiceTool(string name, string service, ConnectorStore connectors)
    {
        Name = name;
        _service = service;
        _connectors = connectors;
    }

    public const string CalendarName = "connect_calendar";

    public const string GmailName = "connect_gmail";

    public static ConnectServiceTool Calendar(ConnectorStore connectors) => new(CalendarName, "calendar", connectors);

    public static ConnectServiceTool Gmail(ConnectorStore connectors) => new(GmailName, "gmail", connectors);

    public string Name { get; }

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        if (!_connectors.IsLoaded) await _connectors.RefreshAsync().ConfigureAwait(false);
        var row = _connectors.Rows.FirstOrDefault(row =>
            row.Id.Contains(_service, StringComparison.OrdinalIgnoreCase)
            || row.Name.Contains(_service, StringComparison.OrdinalIgnoreCase));
        if (row is null)
            return JsonSerializer.Serialize(new { error = $"{_service} can't be connected from here" });
        if (row.IsConnected && !row.NeedsReauth)
            return JsonSerializer.Serialize(new { connected = true, service = row.Name });

        var opened = await _connectors.ConnectAsync(row.Id).ConfigureAwait(false);
        return opened
            ? JsonSerializer.Serialize(new { connected = false, sign_in_opened = true, service = row.Name })
            : JsonSerializer.Serialize(new { error = $"couldn't open the {row.Name} sign-in" });
    }
}

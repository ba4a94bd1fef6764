// Stand-in for an outside host: runs the assistant's service stand-in (AssistantServer) on
// 127.0.0.1 until Ctrl+C, and prints the settings that point Cortex at it.
//   dotnet run --project stubs/AssistantServer -- [--port 5080] [--user EMAIL] [--password PASSWORD]
using Cortex.Stubs.Assistant;

string? Arg(string name) => Array.IndexOf(args, name) is var at and >= 0 && at + 1 < args.Length ? args[at + 1] : null;

var port = int.Parse(Arg("--port") ?? "5080");
var user = Arg("--user") ?? AssistantServer.DefaultUser;
var password = Arg("--password") ?? AssistantServer.DefaultPassword;

await using var server = new AssistantServer(user, password, port) { Log = Console.WriteLine };
Console.WriteLine($"Assistant stand-in on {server.Base} (sign-in: {user})");
Console.WriteLine($"  CORTEX_API_BASE_URL={server.Base}");
Console.WriteLine($"  CORTEX_VOICE_AGENT_WS_URL={server.Agent}");
Console.WriteLine($"  CORTEX_COGNITO_URL={server.Cognito}");
Console.WriteLine("Ctrl+C stops it.");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stopped.TrySetResult();
};
await stopped.Task;

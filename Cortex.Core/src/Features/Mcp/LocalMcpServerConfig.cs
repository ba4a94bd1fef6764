using System.Text;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// A local MCP server as the person set it up: its command line (the program, then its arguments),
/// or the address of a server already running (Streamable HTTP on localhost), the folders it may read
/// and change, and whether it runs sandboxed.
/// </summary>
public sealed record LocalMcpServerConfig(string Command, string[] Folders, LocalMcpSandbox Sandbox = LocalMcpSandbox.Sandboxed)
{
    /// <summary>The server's address when it is one reached by URL, not started here; otherwise null.</summary>
    public Uri? Address() =>
        Uri.TryCreate(Command, UriKind.Absolute, out var url) && url.Scheme is "http" or "https" ? url : null;

    /// <summary>The program and its arguments as one command line; an argument with a space is quoted.</summary>
    public static string Line(string program, IEnumerable<string> args) =>
        string.Join(' ', args.Prepend(program).Select(word => word.Length == 0 || word.Any(char.IsWhiteSpace) ? $"\"{word}\"" : word));

    /// <summary>A command line's words: split at spaces, a double-quoted stretch kept as one.</summary>
    public static IReadOnlyList<string> Words(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (var c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else
            {
                word.Append(c);
                any = true;
            }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>Whether the person allowed exactly this: the same command line, folders and sandbox.</summary>
    public bool Same(LocalMcpServerConfig other) =>
        Command == other.Command && Folders.SequenceEqual(other.Folders) && Sandbox == other.Sandbox;
}

namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>The words of one hearing: the finished stretches, then the stretch still being heard.
/// Safe to use from the socket's thread and the press's.</summary>
public sealed class PushToTalkWords
{
    private readonly object gate = new();
    private readonly List<string> finished = [];
    private string pending = "";

    /// <summary>The stretch being heard now reads <paramref name="text"/>; a final one is kept and the
    /// next stretch starts empty. Returns all the words so far.</summary>
    public string Hear(string text, bool final)
    {
        lock (gate)
        {
            if (final)
            {
                if (text.Trim().Length > 0) finished.Add(text.Trim());
                pending = "";
            }
            else
            {
                pending = text.Trim();
            }
            return JoinLocked();
        }
    }

    /// <summary>All the words so far, the unfinished stretch included.</summary>
    public string All
    {
        get { lock (gate) return JoinLocked(); }
    }

    private string JoinLocked() =>
        string.Join(" ", pending.Length == 0 ? finished : [.. finished, pending]);
}

namespace Cortex.Core.Features.Conversations;

/// <summary>
/// The voice conversations kept on this computer: one file each in a folder. Usage is read from
/// the disk each time; Changed fires after a clear.
/// </summary>
public sealed class LocalConversations
{
    private readonly string folder;

    /// <param name="machine">What to call this computer in the copy ("PC", "laptop").</param>
    public LocalConversations(string folder, string machine = "PC")
    {
        this.folder = folder;
        Machine = machine;
    }

    public event Action? Changed;

    public string Machine { get; }

    public LocalConversationUsage Usage
    {
        get
        {
            if (!Directory.Exists(folder))
                return default;
            var files = new DirectoryInfo(folder).GetFiles();
            return new LocalConversationUsage(files.Length, files.Sum(file => file.Length));
        }
    }

    /// <summary>Deletes every saved conversation.</summary>
    public async Task ClearAsync()
    {
        await Task.Run(() =>
        {
            if (!Directory.Exists(folder))
                return;
            foreach (var file in Directory.GetFiles(folder))
                File.Delete(file);
        }).ConfigureAwait(false);
        Changed?.Invoke();
    }
}

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The speech server's files on disk: copies the picked license and models into the server's
/// folder (a hard link where the drive allows one), checks the copies, and measures and removes them.
/// </summary>
public sealed class SpeechServerFiles
{
    private readonly Func<string, long?> freeBytes;
    private readonly Action<string> log;
    private readonly Action<string>? unblock;
    private readonly int chunk;
    private readonly Action<string, string>? hardLink;

    /// <param name="freeBytes">The bytes free on a folder's drive; the drive's own count when not given.</param>
    /// <param name="unblock">Removes the downloaded-from-the-internet mark from a copied file.</param>
    /// <param name="chunk">The bytes copied at a time; 1 MiB when not given.</param>
    /// <param name="hardLink">Makes a hard link (link, target); throws where the drive can't, and the file is copied instead.</param>
    public SpeechServerFiles(Func<string, long?>? freeBytes = null, Action<string>? log = null, Action<string>? unblock = null,
        int? chunk = null, Action<string, string>? hardLink = null)
    {
        this.freeBytes = freeBytes ?? DriveFree;
        this.log = log ?? (_ => { });
        this.unblock = unblock;
        this.chunk = chunk ?? 1 << 20;
        this.hardLink = hardLink;
    }

    /// <summary>Whether the folder holds any of the speech server's model files (*.dg).</summary>
    public static bool HasModels(string? folder)
        => folder is not null && Directory.Exists(folder)
        && Directory.EnumerateFiles(folder, "*.dg", SearchOption.AllDirectories).Any();

    /// <summary>The bytes of every file under the folder; 0 when it isn't there.</summary>
    public static long Size(string? folder)
        => folder is not null && Directory.Exists(folder)
            ? Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).Sum(file => new FileInfo(file).Length)
            : 0;

    public long? FreeBytes(string folder) => freeBytes(folder);

    /// <summary>Copies a license file to where the server reads it.</summary>
    public void CopyLicense(string from, string to)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(to)!);
        File.Copy(from, to, overwrite: true);
        unblock?.Invoke(to);
        log($"[speech-server] license copied to={to}");
    }

    /// <summary>
    /// Copies every file under <paramref name="from"/> into <paramref name="to"/>, reporting the
    /// percent copied; each file is hard linked where that works.
    /// </summary>
    public async Task CopyFolderAsync(string from, string to, long needed, long free,
        Action<SpeechServerCopyProgress> progress, CancellationToken ct)
    {
        long copied = 0;
        var buffer = new byte[chunk];
        foreach (var file in Directory.EnumerateFiles(from, "*", SearchOption.AllDirectories))
        {
            ct.ThrowIfCancellationRequested();
            var target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            if (TryLink(target, file))
            {
                copied += new FileInfo(file).Length;
                progress(new(Percent(copied, needed), copied, needed, free));
                continue;
            }
            await using var source = File.OpenRead(file);
            await using var sink = File.Create(target);
            int read;
            while ((read = await source.ReadAsync(buffer, ct).ConfigureAwait(false)) > 0)
            {
                await sink.WriteAsync(buffer.AsMemory(0, read), ct).ConfigureAwait(false);
                copied += read;
                progress(new(Percent(copied, needed), copied, needed, free));
            }
        }
        log($"[speech-server] models copied bytes={copied} to={to}");
    }

    /// <summary>
    /// Whether every file under <paramref name="from"/> is in <paramref name="to"/> at the same length,
    /// reporting the percent checked.
    /// </summary>
    public bool Matches(string from, string to, long needed, long free, Action<SpeechServerCopyProgress> progress)
    {
        long checkedBytes = 0;
        foreach (var file in Directory.EnumerateFiles(from, "*", SearchOption.AllDirectories))
        {
            var target = new FileInfo(Path.Combine(to, Path.GetRelativePath(from, file)));
            var length = new FileInfo(file).Length;
            if (!target.Exists || target.Length != length) return false;
            checkedBytes += length;
            progress(new(Percent(checkedBytes, needed), checkedBytes, needed, free));
        }
        return true;
    }

    public void DeleteFolder(string folder)
    {
        if (Directory.Exists(folder)) Directory.Delete(folder, recursive: true);
    }

    private bool TryLink(string link, string target)
    {
        if (hardLink is null) return false;
        try
        {
            hardLink(link, target);
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            return false;
        }
    }

    private static int Percent(long done, long total) => total <= 0 ? 100 : (int)Math.Min(100, done * 100 / total);

    private static long? DriveFree(string folder)
    {
        var root = Path.GetPathRoot(Path.GetFullPath(folder));
        if (string.IsNullOrEmpty(root)) return null;
        try { return new DriveInfo(root).AvailableFreeSpace; }
        catch (Exception e) when (e is IOException or ArgumentException or UnauthorizedAccessException) { return null; }
    }
}

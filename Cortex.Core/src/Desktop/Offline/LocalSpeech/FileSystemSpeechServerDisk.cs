/*
 * Backs the speech server download with real disk calls. It measures free space, appends to or
 * replaces a partial archive, reads it back for hashing, lists and unpacks zip entries, and moves
 * or deletes folders. Missing files read as length 0 or null text, and deletes of missing items do
 * nothing. Write, WriteText and Move create parent folders first, so callers never prepare
 * directories.
 */
using System.IO.Compression;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The speech server download's disk, on this PC's file system.</summary>
public sealed class FileSystemSpeechServerDisk : ISpeechServerDisk
{
    public long? FreeBytes(string folder)
    {
        // A relative path is resolved against the current directory before its root is taken; no
        // root means free space is unknown.
        var root = Path.GetPathRoot(Path.GetFullPath(folder));
        if (string.IsNullOrEmpty(root)) return null;
        // Returns null when the drive can't be queried, so callers skip their free-space check
        // rather than fail.
        try { return new DriveInfo(root).AvailableFreeSpace; }
        catch (Exception e) when (e is IOException or ArgumentException or UnauthorizedAccessException) { return null; }
    }

    /// <summary>
    /// A missing file has length 0, so a download starts from the beginning.
    /// </summary>
    public long Length(string file) => File.Exists(file) ? new FileInfo(file).Length : 0;

    public Stream Write(string file, bool append)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file))!);
        // Append carries on from a partial file; Create replaces any file there.
        return new FileStream(file, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.None, 81920, useAsync: true);
    }

    public Stream Read(string file) => new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read, 81920, useAsync: true);

    public string? ReadText(string file) => File.Exists(file) ? File.ReadAllText(file) : null;

    public void WriteText(string file, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file))!);
        File.WriteAllText(file, text);
    }

    public void DeleteFile(string file)
    {
        if (File.Exists(file)) File.Delete(file);
    }

    public IReadOnlyList<SpeechServerZipEntry> Entries(string zip)
    {
        using var archive = ZipFile.OpenRead(zip);
        // Folder entries, whose names end in '/', are left out.
        return archive.Entries
            .Where(entry => !entry.FullName.EndsWith('/'))
            .Select(entry => new SpeechServerZipEntry(entry.FullName, entry.Length))
            .ToList();
    }

    public void Unzip(string zip, string prefix, string folder, Action<long> unpacked, CancellationToken ct)
    {
        using var archive = ZipFile.OpenRead(zip);
        foreach (var entry in archive.Entries)
        {
            ct.ThrowIfCancellationRequested();
            // Only entries under the prefix are unpacked, with the prefix cut off:
            // "olympus/bin/a.dll" with prefix "olympus/" lands at bin/a.dll in the target folder.
            // An empty prefix takes every file.
            if (entry.FullName.EndsWith('/') || !entry.FullName.StartsWith(prefix, StringComparison.Ordinal)) continue;
            var target = Path.Combine(folder, entry.FullName[prefix.Length..]);
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            entry.ExtractToFile(target, overwrite: true);
            // Reports each file's uncompressed length once it has been written.
            unpacked(entry.Length);
        }
    }

    public bool Exists(string path) => File.Exists(path) || Directory.Exists(path);

    public void Move(string from, string to)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(to))!);
        // Handles both a folder and a file at the source.
        if (Directory.Exists(from)) Directory.Move(from, to);
        else File.Move(from, to);
    }

    public void DeleteFolder(string folder)
    {
        if (Directory.Exists(folder)) Directory.Delete(folder, recursive: true);
    }
}

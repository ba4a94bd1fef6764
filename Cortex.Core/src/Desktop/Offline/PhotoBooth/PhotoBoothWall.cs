namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The photo booth's saved wall: each sheet is a PNG in one folder, with any files that go with
/// it beside it. OnDisk is read from the disk each time; Changed fires after the wall changes.
/// </summary>
public sealed class PhotoBoothWall
{
    private readonly int keep;
    private readonly TimeProvider clock;
    private readonly Action<string>? log;

    /// <param name="keep">How many sheets the wall keeps.</param>
    /// <param name="clock">The time sheets are stamped with; the system clock when null.</param>
    public PhotoBoothWall(string folder, int keep, TimeProvider? clock, Action<string>? log)
    {
        Folder = folder;
        this.keep = keep;
        this.clock = clock ?? TimeProvider.System;
        this.log = log;
    }

    public event Action? Changed;

    /// <summary>
    /// Moves the files of a wall kept in an older folder into <paramref name="folder"/>, keeping
    /// any file already there, then removes the old folder once it is empty. Nothing to move when
    /// the old folder is absent; a file that can't be moved stays behind and is logged.
    /// </summary>
    public static int MoveOld(string oldFolder, string folder, Action<string>? log)
    {
        if (!Directory.Exists(oldFolder))
            return 0;
        Directory.CreateDirectory(folder);
        var moved = 0;
        foreach (var file in Directory.GetFiles(oldFolder))
        {
            var target = Path.Combine(folder, Path.GetFileName(file));
            if (File.Exists(target))
                continue;
            try
            {
                File.Move(file, target);
                moved++;
            }
            catch (Exception error) when (error is IOException or UnauthorizedAccessException)
            {
                log?.Invoke($"[photo-booth] move old file outcome=failed error={error.GetType().Name}");
            }
        }
        try
        {
            if (!Directory.EnumerateFileSystemEntries(oldFolder).Any())
                Directory.Delete(oldFolder);
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            log?.Invoke($"[photo-booth] remove old folder outcome=failed error={error.GetType().Name}");
        }
        log?.Invoke($"[photo-booth] old wall moved files={moved}");
        return moved;
    }

    public string Folder { get; }

    /// <summary>The sheets on disk and the bytes the folder holds.</summary>
    public (int Sheets, long Bytes) OnDisk
    {
        get
        {
            if (!Directory.Exists(Folder))
                return (0, 0L);
            var files = new DirectoryInfo(Folder).GetFiles();
            return (files.Count(file => file.Extension.Equals(".png", StringComparison.OrdinalIgnoreCase)),
                files.Sum(file => file.Length));
        }
    }

    /// <summary>
    /// Puts a sheet on the wall as <c>&lt;time&gt;.png</c>, stamped by the clock, and takes the oldest
    /// sheets off (with the files beside them) beyond the number the wall keeps. Returns the sheet's path.
    /// </summary>
    public string Add(byte[] png)
    {
        Directory.CreateDirectory(Folder);
        var stem = clock.GetUtcNow().ToString("yyyyMMdd-HHmmss-fff", System.Globalization.CultureInfo.InvariantCulture);
        var sheet = Path.Combine(Folder, stem + ".png");
        for (var n = 1; File.Exists(sheet); n++)
            sheet = Path.Combine(Folder, $"{stem}-{n}.png");
        File.WriteAllBytes(sheet, png);
        foreach (var old in Directory.GetFiles(Folder, "*.png").Order(StringComparer.Ordinal).SkipLast(keep))
            foreach (var file in Directory.GetFiles(Folder, Path.GetFileNameWithoutExtension(old) + ".*"))
                File.Delete(file);
        log?.Invoke("[photo-booth] sheet added");
        Changed?.Invoke();
        return sheet;
    }

    /// <summary>Gives a sheet its caption, kept beside it as <c>&lt;sheet&gt;.txt</c>.</summary>
    public void Caption(string sheet, string caption)
    {
        File.WriteAllText(Path.ChangeExtension(sheet, ".txt"), caption);
        Changed?.Invoke();
    }

    /// <summary>Marks a sheet shared to the wall, with <c>&lt;sheet&gt;.shared</c> beside it.</summary>
    public void Share(string sheet)
    {
        File.WriteAllText(Path.ChangeExtension(sheet, ".shared"), "");
        Changed?.Invoke();
    }

    /// <summary>Deletes every file on the wall; a file that can't be deleted is counted and logged.</summary>
    public (int Cleared, int Failed) Clear()
    {
        var (cleared, failed) = (0, 0);
        if (Directory.Exists(Folder))
        {
            foreach (var file in Directory.GetFiles(Folder))
            {
                try
                {
                    File.Delete(file);
                    cleared++;
                }
                catch (Exception error) when (error is IOException or UnauthorizedAccessException)
                {
                    failed++;
                    log?.Invoke($"[photo-booth] clear file outcome=failed error={error.GetType().Name}");
                }
            }
        }
        Changed?.Invoke();
        return (cleared, failed);
    }
}

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The disk as the speech server download uses it.</summary>
public interface ISpeechServerDisk
{
    /// <summary>The bytes free on a folder's drive; null when unknown.</summary>
    long? FreeBytes(string folder);

    /// <summary>A file's length; 0 when it isn't there.</summary>
    long Length(string file);

    /// <summary>Opens a file for writing, at its end when appending.</summary>
    Stream Write(string file, bool append);

    Stream Read(string file);

    /// <summary>A file's text; null when it isn't there.</summary>
    string? ReadText(string file);

    void WriteText(string file, string text);

    void DeleteFile(string file);

    /// <summary>The files in a zip archive.</summary>
    IReadOnlyList<SpeechServerZipEntry> Entries(string zip);

    /// <summary>Unpacks the entries under <paramref name="prefix"/> into <paramref name="folder"/> without the prefix, reporting bytes unpacked.</summary>
    void Unzip(string zip, string prefix, string folder, Action<long> unpacked, CancellationToken ct);

    bool Exists(string path);

    /// <summary>Moves a file or folder.</summary>
    void Move(string from, string to);

    void DeleteFolder(string folder);
}

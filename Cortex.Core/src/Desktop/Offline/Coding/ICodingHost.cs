namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>Where offline coding shows its work: the game preview and the projects folder.</summary>
public interface ICodingHost
{
    /// <summary>Shows <paramref name="preview"/>; <paramref name="asked"/> is true when the person asked to see it.</summary>
    void Show(CodingPreview preview, bool asked);

    /// <summary>Shuts the window showing <paramref name="preview"/>.</summary>
    PreviewClosed Close(CodingPreview preview);

    /// <summary>Opens <paramref name="folder"/> for the person to look through.</summary>
    void ShowFolder(string folder);
}

using Cortex.App.ViewModels;

namespace Cortex.App.Island;

public static partial class IslandCallLines
{
    /// <summary>What the assistant last saw: the file URI of the call's last picture, or null when it showed none.</summary>
    public static string? LastLook(IReadOnlyList<TranscriptEntry> transcript)
    {
        for (int i = transcript.Count - 1; i >= 0; i--)
        {
            var entry = transcript[i];
            if (entry.Kind == TranscriptKind.Media && entry.Payload is Cortex.Core.Voice.CallPictureRef picture
                && Uri.TryCreate(picture.Path, UriKind.Absolute, out var uri) && uri.IsFile)
                return uri.AbsoluteUri;
        }
        return null;
    }
}

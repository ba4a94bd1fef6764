using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The words of the photo booth event's notices.</summary>
public static class PhotoBoothEventText
{
    /// <summary>The notice when the event can't begin here: offline, with this many bytes of its model still to download.</summary>
    public static string DidntStart(long remaining) =>
        "The photo booth event didn't start: this PC is offline and the booth's model isn't downloaded ("
        + (remaining / 1e9).ToString("0.#", CultureInfo.InvariantCulture) + " GB still to get).";
}

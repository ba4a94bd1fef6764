using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The words of the photo booth event's notices.</summary>
public static class PhotoBoothEventText
{
    /// <summary>The notice when the event could not start, with the code it failed with.</summary>
    public static string DidntStart(uint code) =>
        "The photo booth event didn't start (error 0x" + code.ToString("X8", CultureInfo.InvariantCulture) + ").";
}

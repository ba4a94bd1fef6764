/*
 * Builds the Privacy page's text for voice conversations stored on this computer, with the
 * caller's word for the machine slotted into the title, usage and confirmation lines.
 */
using System.Globalization;

namespace Cortex.Core.Features.Conversations;

/// <summary>The Privacy page's words for the conversations kept on this computer.</summary>
public static class LocalConversationsCopy
{
    public static string Title(string machine) => $"Voice conversations on this {machine}";

    /// <summary>"Nothing saved on this PC." or "3 conversations · 1.2 MB".</summary>
    public static string Usage(LocalConversationUsage usage, string machine) => usage.Conversations switch
    {
        0 => $"Nothing saved on this {machine}.",
        1 => "1 conversation · " + Size(usage.Bytes),
        var count => $"{count} conversations · " + Size(usage.Bytes),
    };

    public static string ConfirmTitle(string machine) => $"Clear conversations on this {machine}?";

    public static string ConfirmBody(string machine) =>
        $"Every voice conversation saved on this {machine} is deleted. This can't be undone.";

    /// <summary>
    /// Same unit steps as the photo booth copy: whole bytes below 1024, then KB, MB or GB with one
    /// optional decimal, so 1,258,291 bytes reads 1.2 MB. It is internal, so other code in the
    /// assembly can share it.
    /// </summary>
    internal static string Size(long bytes) => bytes switch
    {
        < 1024 => $"{bytes} B",
        < 1024 * 1024 => (bytes / 1024.0).ToString("0.#", CultureInfo.InvariantCulture) + " KB",
        < 1024L * 1024 * 1024 => (bytes / (1024.0 * 1024)).ToString("0.#", CultureInfo.InvariantCulture) + " MB",
        _ => (bytes / (1024.0 * 1024 * 1024)).ToString("0.#", CultureInfo.InvariantCulture) + " GB",
    };
}

using System.Globalization;

namespace Cortex.Core.Desktop.Offline;

/// <summary>How local models and their sizes are written.</summary>
public static class LocalModelText
{
    /// <summary>A size in decimal units with one decimal: "2.5 GB", "462 MB".</summary>
    public static string Size(long bytes) => bytes >= 1_000_000_000
        ? (bytes / 1e9).ToString("0.#", CultureInfo.InvariantCulture) + " GB"
        : Math.Max(1, (long)Math.Round(bytes / 1e6)).ToString(CultureInfo.InvariantCulture) + " MB";

    /// <summary>A choice's line: its name and its size, such as "Qwen3 4B · 2.5 GB".</summary>
    public static string Option(LocalModelOffer offer) => $"{offer.Model.Name} · {Size(offer.Model.Bytes)}";
}

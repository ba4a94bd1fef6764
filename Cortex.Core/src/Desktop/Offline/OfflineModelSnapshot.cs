namespace Cortex.Core.Desktop.Offline;

/// <summary>One reading of the local model's download: its phase, its size, and how far it is.</summary>
/// <param name="Phase">Where the model stands.</param>
/// <param name="Bytes">The model's size in bytes.</param>
/// <param name="Fraction">How much of it is downloaded, when known.</param>
public sealed record OfflineModelSnapshot(LocalModelPhase Phase, long Bytes, double? Fraction)
{
    /// <summary>The row's reading; null without a row, or when this PC can't run its model.</summary>
    public static OfflineModelSnapshot? From(OfflineModelRow? row) =>
        row is { IsVisible: true, IsSupported: true }
            ? new(row.Phase, row.Selected.Model.Bytes, row.Fraction)
            : null;
}

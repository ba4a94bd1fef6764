using System;

namespace Cortex.App.Island;

/// <summary>Where each mode tile goes in the island's mode panel, as plain numbers:
///   a grid three tiles across that scrolls once it has more rows than are shown.</summary>
public static class IslandModeGrid
{
	/// <summary>Three across, two rows shown.</summary>
	public const int PerRow = 3;
	public const int RowsShown = 2;
	public const double Gap = 6;

	/// <summary>The width of one tile when <paramref name="inner"/> is split across a row.</summary>
	public static double TileWidth(double inner) =>
		!double.IsFinite(inner) || inner <= 0 ? 0 : Math.Max(0, (inner - (Gap * (PerRow - 1))) / PerRow);

	/// <summary>
	/// Rounds up, so 7 tiles make 3 rows.
	/// </summary>
	public static int Rows(int count) => count <= 0 ? 0 : (count + PerRow - 1) / PerRow;

	public static int Row(int index) => index / PerRow;

	public static int Column(int index) => index % PerRow;

	public static double Left(int index, double tileWidth) => Column(index) * (tileWidth + Gap);

	public static double Top(int index, double tileHeight) => Row(index) * (tileHeight + Gap);

	public static double Height(int count, double tileHeight)
	{
		var rows = Rows(count);
		// For example, 3 rows of 96 give 288 + 12 = 300.
		return rows <= 0 ? 0 : (rows * tileHeight) + ((rows - 1) * Gap);
	}

	/// <summary>Whether the grid has more rows than are shown.</summary>
	public static bool Scrolls(int count) => Rows(count) > RowsShown;
}

namespace Cortex.App.Pages.Home;

/// <summary>
/// The width of Home's suggestion cards in a row: as many cards of at least <see cref="MinWidth"/> as fit,
/// at most <see cref="MaxCards"/>, sharing the row with <see cref="Spacing"/> between them (the numbers of
/// the suggestions' grid in the page's XAML).
/// </summary>
public static class InspirationCardSize
{
    public const double MinWidth = 234;
    public const double Spacing = 14;
    public const int MaxCards = 3;

    public static double For(double rowWidth)
    {
        if (rowWidth <= 0) return MinWidth;
        var cards = Math.Clamp((int)((rowWidth + Spacing) / (MinWidth + Spacing)), 1, MaxCards);
        return Math.Max(0, (rowWidth - Spacing * (cards - 1)) / cards);
    }
}

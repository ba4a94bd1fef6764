namespace Cortex.App.Call;

/// <summary>
/// The transcript's column widths for the current stage (bubble, line, card), set by the call
/// screen as it proportions itself and read by every column it lays out.
/// </summary>
public static class CallLayout
{
    public static double BubbleMaxWidth { get; private set; } = double.PositiveInfinity;

    public static double LineMaxWidth { get; private set; } = double.PositiveInfinity;

    public static double CardMaxWidth { get; private set; } = double.PositiveInfinity;

    /// <summary>Raised after the widths change, so columns measure again.</summary>
    public static event Action? Changed;

    public static void Set(double bubbleMaxWidth, double lineMaxWidth, double cardMaxWidth)
    {
        if (bubbleMaxWidth == BubbleMaxWidth && lineMaxWidth == LineMaxWidth && cardMaxWidth == CardMaxWidth)
        {
            return;
        }

        BubbleMaxWidth = bubbleMaxWidth;
        LineMaxWidth = lineMaxWidth;
        CardMaxWidth = cardMaxWidth;
        Changed?.Invoke();
    }
}

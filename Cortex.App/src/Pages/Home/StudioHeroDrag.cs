namespace Cortex.App.Pages.Home;

/// <summary>
/// What the Studio card makes of a pointer that has been pressed on it, as the view wires it up. Kept
/// here rather than in the view's code-behind because that is where these rules are tested.
/// </summary>
public static class StudioHeroDrag
{
    /// <summary>How far the pointer travels sideways before the press becomes a drag.</summary>
    public const double Start = 6;

    /// <summary>What counts as having been carried: a fifth of the card's width.</summary>
    public const double Commit = 0.2;

    /// <summary>At which a short drag counts too, flicked hard enough.</summary>
    public const double FlickSpeed = 0.5;

    /// <summary>How long a pointer can be still, once it has moved, and still be counted as a flick.</summary>
    public const double FlickWindowMs = 100;

    /// <summary>Whether a drag is taken at all: enough sideways travel to be a grab rather than a
    /// press, and at least as much of it as up and down.</summary>
    public static bool Takes(double dx, double dy) => System.Math.Abs(dx) >= Start && System.Math.Abs(dx) >= System.Math.Abs(dy);

    /// <summary>Where a dragged deck settles: with the finger far enough, or going fast enough. Every
    /// whole width dragged turns one more slide, and the result always stays within the deck.</summary>
    public static int Settle(int from, int count, double moved, double width, double speed)
    {
        // An empty deck settles on 0. It also has to return before the clamp, because Clamp throws
        // when count - 1 is below 0.
        if (count <= 0) return 0;
        // A zero width counts as no travel, so only the flick speed can turn the deck.
        var fraction = width > 0 ? moved / width : 0;
        // With width 300, moved -90 gives -0.3, which turns back one. Moved 420 gives 1.4, which
        // turns forward one. A flick turns against the sign of speed, while a drag turns with the
        // sign of moved.
        var turned = System.Math.Abs(fraction) >= Commit
            ? System.Math.Sign(fraction) * System.Math.Max(1, (int)System.Math.Round(System.Math.Abs(fraction)))
            : System.Math.Abs(speed) >= FlickSpeed ? -System.Math.Sign(speed) : 0;
        // Keeps the result on a real slide, however far the drag went.
        return System.Math.Clamp(from + turned, 0, count - 1);
    }
}

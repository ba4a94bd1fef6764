using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>
/// Keeps the transcript at its newest line while the reader is there. Once the reader scrolls up,
/// arrivals leave the view where it is and show the catch-up chip; a jump (or reaching the end)
/// takes the follow back.
/// </summary>
public sealed class TranscriptFollow
{
    // How close to the end still counts as being at it.
    private const double EndSlack = 2;

    private readonly ScrollViewer scroll;
    private readonly UIElement catchUp;
    private bool following = true;

    public TranscriptFollow(ScrollViewer scroll, UIElement catchUp)
    {
        this.scroll = scroll;
        this.catchUp = catchUp;
        scroll.ViewChanged += (_, e) =>
        {
            if (!e.IsIntermediate)
            {
                following = AtEnd;
                Reflect();
            }
        };
        Reflect();
    }

    public bool Following => following;

    private bool AtEnd => scroll.VerticalOffset >= scroll.ScrollableHeight - EndSlack;

    /// <summary>Goes to the newest line. Unforced, it goes only while following.</summary>
    public void Jump(bool force)
    {
        if (force)
        {
            following = true;
        }

        if (following)
        {
            ToEnd(disableAnimation: !force);
        }

        Reflect();
    }

    /// <summary>New content came in: snap to it while following (or when forced), else offer the chip.</summary>
    public void Arrived(bool forceSnap)
    {
        if (forceSnap)
        {
            following = true;
        }

        if (following)
        {
            ToEnd(disableAnimation: true);
        }

        Reflect();
    }

    /// <summary>The view was moved by hand; <paramref name="away"/> says it left the end.</summary>
    public void Nudged(bool away)
    {
        following = !away;
        Reflect();
    }

    private void ToEnd(bool disableAnimation)
    {
        // The new line is measured first, so the end is the end with it.
        scroll.UpdateLayout();
        scroll.ChangeView(null, scroll.ScrollableHeight, null, disableAnimation);
    }

    private void Reflect() => catchUp.Visibility = following ? Visibility.Collapsed : Visibility.Visible;
}

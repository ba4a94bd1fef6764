namespace Cortex.App.Call;

/// <summary>Insets around a call-page surface, in device-independent pixels.</summary>
public readonly record struct CallInsets(double Left, double Top, double Right, double Bottom);

/// <summary>The card, chat and control metrics for a call stage of a given size.</summary>
/// <remarks>
/// The card stream, the chat and the control buttons all read this one set of measures,
/// so they agree with each other. A narrow stage runs the compact layout, with tighter
/// insets and smaller buttons.
/// </remarks>
/// <param name="Width">The stage's drawn width, in device-independent pixels.</param>
/// <param name="Height">Its drawn height.</param>
public readonly record struct CallStageMetrics(double Width, double Height)
{
    /// <summary>Below this width the stage runs the compact layout.</summary>
    public const double CompactWidth = 560;

    /// <summary>Whether the stage runs the compact layout.</summary>
    public bool Compact => Width < CompactWidth;

    /// <summary>Where the chat panel starts, as a share of the stage's height.</summary>
    public double PanelTop => Height * (Compact ? 0.4 : 0.44);

    /// <summary>How far the chat panel's own leading edge sits in from the stage's, and so how far the card stream's does too.</summary>
    public double PanelLeading => Compact ? Inset : Width * 0.14;

    /// <summary>How far the panel's own trailing edge sits in from the stage's.</summary>
    public double PanelTrailing => Compact ? Inset : Width * 0.16;

    /// <summary>The panel's own width: the stage minus its two outer insets.</summary>
    public double PanelWidth => Math.Max(0, Width - PanelLeading - PanelTrailing);

    /// <summary>The panel surface's corner radius.</summary>
    public double PanelRadius => Compact ? 24 : 32;

    /// <summary>The horizontal inset around panel content.</summary>
    public double Inset => Compact ? 12 : 20;

    /// <summary>A round hover button's diameter at this size.</summary>
    public double SideButton => Compact ? 36 : 48;

    /// <summary>The gap between one pairing of panel and end column and the next, horizontally and below the last of a pairing.</summary>
    public double SideSpacing => 12;

    /// <summary>The composer's resting height.</summary>
    public double ComposerHeight => Compact ? 84 : 104;

    /// <summary>The panel's trailing edge's own inset: a single margin, not a side's worth of clearance for a side button on the stage's own edge.</summary>
    public double EndTrailing => Compact ? Inset : 20;

    /// <summary>The column width everything shares: the panel's own measure inside its insets.</summary>
    public double Column => Math.Max(0, PanelWidth - Inset * 2);

    /// <summary>A message bubble's maximum width, as a share of the column.</summary>
    public double BubbleMaxWidth => Column * (Compact ? 0.8 : 0.62);

    /// <summary>A line's own maximum width.</summary>
    public double LineMaxWidth => Math.Max(BubbleMaxWidth, Column * 0.78);

    /// <summary>A card's own maximum width: at least 320, capped at the column on a narrower window.</summary>
    public double CardMaxWidth => Math.Min(Column, Math.Max(Column * 0.72, 320));

    /// <summary>The card stream's maximum height: most of what is left below the panel's top once the composer has its room, never under 160.</summary>
    public double CardsMaxHeight => Math.Max(160, (Height - PanelTop - ComposerHeight) * 0.7);

    /// <summary>The margin the side column of controls needs on the panel's outer edge.</summary>
    public CallInsets SideMargin
    {
        get
        {
            // Compact lifts the column by two buttons and two gaps, 36 * 2 + 12 + 12 = 96, and
            // pads its right by the panel's trailing inset (12). Wide centres the button in the
            // trailing gutter: at width 1000 that is (160 - 48) / 2 = 56.
            return Compact
                ? new CallInsets(0, -(SideButton * 2 + SideSpacing + SideSpacing), PanelTrailing, 0)
                : new CallInsets(0, 0, Math.Max(0, (PanelTrailing - SideButton) / 2), 0);
        }
    }

    /// <summary>The margin the audio-mode pill needs in its row.</summary>
    /// <remarks>In the compact layout the pill is pushed in clear of the column of round buttons on the panel's outer edge.</remarks>
    public CallInsets ModeMargin
    {
        get
        {
            // Compact reserves the trailing inset, a side button and a gap, 12 + 36 + 12 = 60.
            // Wide keeps a flat 20.
            var reserved = Compact ? PanelTrailing + SideButton + SideSpacing : 20;
            // The same amount goes on both sides, so the pill stays centred in its row.
            return new CallInsets(reserved, 8, reserved, 0);
        }
    }
}

namespace Cortex.App.Call;

/// <summary>
/// The call orb's size and place in the header above the panel, from the same stage size the
/// panel is proportioned against (<see cref="CallStageMetrics"/>).
/// </summary>
public readonly record struct CallOrbMetrics(double Width, double Height)
{
    private CallStageMetrics Stage => new(Width, Height);

    /// <summary>The orb's side: a fifth of the width, at most half the header, between 64 and 192.</summary>
    public double Orb => Math.Round(Math.Clamp(Math.Min(Width * 0.2, Stage.PanelTop * 0.5), 64, 192));

    /// <summary>The gap between the orb and the call line below it.</summary>
    public double LineGap => Stage.Compact ? 8 : 16;

    /// <summary>The orb's top: centred, with the call line (about 48 tall) beneath, in the header.</summary>
    public double OrbTop => Math.Max(16, Math.Round((Stage.PanelTop - Orb - LineGap - 48) / 2));
}

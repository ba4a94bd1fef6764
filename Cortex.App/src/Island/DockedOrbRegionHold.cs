namespace Cortex.App.Island;

/// <summary>
/// Holds the docked orb's region size and its lit state for a while before shrinking or darkening them.
/// </summary>
/// <remarks>
/// <see cref="Slack"/> lets a hold end slightly before its deadline, so a check that arrives a little early still decides.
/// </remarks>
public sealed class DockedOrbRegionHold
{
    public const double Slack = 0.05;

    private readonly double shrinkHold;
    private readonly double lightHold;
    /// <summary>
    /// NaN means no hold is pending.
    /// </summary>
    private double _shrinkDue = double.NaN;
    private double _darkenDue = double.NaN;

    public DockedOrbRegionHold(double shrinkHold, double lightHold)
    {
        this.shrinkHold = shrinkHold;
        this.lightHold = lightHold;
    }

    /// <summary>The orb's size with its hold applied.</summary>
    public double Size { get; private set; }

    /// <summary>Whether the closed notch is lit.</summary>
    public bool Lit { get; private set; }

    /// <summary>
    /// One check. Returns the wait the caller arms when a hold starts, <c>null</c> otherwise.
    /// </summary>
    public (double? shrinkWait, double? lightWait) Look(double orbSize, bool lit, double now)
    {
        double? shrinkWait = null;
        double? lightWait = null;
        // Size starts at zero, so the first check adopts the orb's size. Growth applies at once
        // and cancels a pending shrink.
        if (orbSize >= Size)
        {
            Size = orbSize;
            _shrinkDue = double.NaN;
        }
        else if (double.IsNaN(_shrinkDue))
        {
            _shrinkDue = now + shrinkHold;
            shrinkWait = shrinkHold;
        }
        else if (now >= _shrinkDue - Slack)
        {
            // Takes the size at this check, not the size that started the hold. With a 0.3 hold
            // started at 1.0, a check at 1.26 already applies.
            Size = orbSize;
            _shrinkDue = double.NaN;
        }

        if (lit)
        {
            Lit = true;
            _darkenDue = double.NaN;
        }
        else if (Lit && double.IsNaN(_darkenDue))
        {
            _darkenDue = now + lightHold;
            lightWait = lightHold;
        }
        else if (Lit && now >= _darkenDue - Slack)
        {
            Lit = false;
            _darkenDue = double.NaN;
        }

        return (shrinkWait, lightWait);
    }
}

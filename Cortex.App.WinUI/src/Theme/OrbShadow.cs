/*
 * Computes the orb's shadow gradient for a rise value and memoizes it. For snaps the rise to one
 * of 49 steps between -1 and 1.4. Build then fills seventeen black stops whose alpha follows a
 * normal cumulative curve worked out through Erf.
 */
using System.Runtime.CompilerServices;
using Windows.UI;

namespace Cortex.App.Theme;

/// <summary>
/// The orb's soft shadow for a given rise: seventeen gradient stops falling
/// off along a normal curve, built once per rise step and cached.
/// </summary>
internal readonly record struct OrbShadow(
    (float, Color)[] Stops,
    double Reach,
    double Y)
{
    private const double Quantum = 0.05;
    private const double Lowest = -1;

    /// <summary>
    /// One slot per step: (1.4 + 1) / 0.05 = 48, plus one so both ends have a slot.
    /// </summary>
    private static readonly Nullable<OrbShadow>[] Cache =
        new Nullable<OrbShadow>[(int)Math.Round((1.4 - Lowest) / Quantum) + 1];

    /// <summary>
    /// Rise 0.33 gives 1.33 / 0.05 = 26.6, which rounds to slot 27. That slot is built at exactly
    /// -1 + 27 × 0.05 = 0.35, so nearby rises share one shadow.
    /// </summary>
    public static OrbShadow For(double rise) =>
        Cache[(int)Math.Round((Math.Clamp(rise, Lowest, 1.4) - Lowest) / Quantum)]
            ??= Build(Lowest + (int)Math.Round((Math.Clamp(rise, Lowest, 1.4) - Lowest) / Quantum) * Quantum);

    private static OrbShadow Build(double rise)
    {
        double peak = 0.55 - 0.13 * Math.Max(rise, 0);
        double c = (0.16 + 0.06 * rise) / 2;
        double dip = 0.12 + Quantum * rise;
        double span = 0.5 + 3 * c;
        (float, Color)[] stops = new (float, Color)[17];
        for (int i = 0; i <= 16; i++)
        {
            double h = span * i / 16;
            // At rise 0, peak is 0.55 and c is 0.08. The first stop has alpha near 0.55, the alpha
            // halves where h reaches 0.5, and it nears zero at the span of 0.74.
            double alpha = peak * NormalCdf((0.5 - h) / c);
            stops[i] = (i / 16f, Color.FromArgb((byte)Math.Round(alpha * 255), 0, 0, 0));
        }

        return new OrbShadow(stops, span, dip);
    }

    private static double NormalCdf(double x) => 0.5 * (1 + Erf(x / Math.Sqrt(2)));

    private static double Erf(double x)
    {
        int s = Math.Sign(x);
        x = Math.Abs(x);
        double t = 1 / (1 + 0.3275911 * x);
        double y = 1 - ((((1.061405429 * t - 1.453152027) * t + 1.421413741) * t - 0.284496736) * t + 0.254829592) * t * Math.Exp(-x * x);
        return s * y;
    }

}

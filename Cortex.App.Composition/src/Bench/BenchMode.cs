namespace Cortex.App.WinUI.Bench;

/// <summary>
/// Bench mode (<c>--bench</c>): a bench drives Cortex over standard input and output, speaking
/// through <see cref="Microphone"/> in place of the PC's microphone.
/// </summary>
public static class BenchMode
{
    public const string Flag = "--bench";

    /// <summary>Whether this run is a bench run.</summary>
    public static bool IsOn { get; private set; }

    /// <summary>The bench's microphone; null outside a bench run.</summary>
    public static BenchMicrophone? Microphone { get; private set; }

    /// <summary>Takes the run for the bench when the arguments ask for it.</summary>
    public static bool Claims(IReadOnlyList<string> args)
    {
        if (!args.Contains(Flag))
        {
            return false;
        }
        IsOn = true;
        Microphone ??= new BenchMicrophone();
        return true;
    }

    /// <summary>Ends the bench run: the process is no longer one.</summary>
    internal static void Reset()
    {
        IsOn = false;
        Microphone = null;
    }
}

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Which quantization of the judge's model runs: Q8 where memory allows, Q4 where it is short.</summary>
public enum PhotoBoothJudgeModel
{
    Q8,
    Q4,
}

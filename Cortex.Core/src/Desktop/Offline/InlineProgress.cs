namespace Cortex.Core.Desktop.Offline;

/// <summary>Reports progress on the downloading thread, in order, rather than posting it.</summary>
internal sealed class InlineProgress(Action<long> report) : IProgress<long>
{
    public void Report(long value) => report(value);
}

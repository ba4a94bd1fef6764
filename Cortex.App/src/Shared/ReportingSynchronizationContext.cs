namespace Cortex.App.Shared;

/// <summary>
/// Wraps a synchronization context so that work posted through it which throws is handed to
/// <paramref name="report"/> on its way down; the failure then goes on as it would have.
/// </summary>
public sealed class ReportingSynchronizationContext(SynchronizationContext inner, Action<Exception> report)
    : SynchronizationContext
{
    public override void Post(SendOrPostCallback d, object? state) => inner.Post(posted =>
    {
        try
        {
            d(posted);
        }
        catch (Exception escaping)
        {
            report(escaping);
            throw;
        }
    }, state);

    /// <summary>Sent work throws to its sender, who sees the failure, so it is not reported here.</summary>
    public override void Send(SendOrPostCallback d, object? state) => inner.Send(d, state);

    public override SynchronizationContext CreateCopy() => new ReportingSynchronizationContext(inner.CreateCopy(), report);
}

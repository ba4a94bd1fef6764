namespace Cortex.Tests;

/// <summary>The UI context the tests hand to view models: a post runs at once, on the posting thread.</summary>
public sealed class InlineContext : SynchronizationContext
{
    public override void Post(SendOrPostCallback d, object? state) => d(state);
}

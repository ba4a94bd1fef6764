using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// One of two engines, chosen anew at each use: <paramref name="second"/> while
/// <paramref name="useSecond"/> says so, <paramref name="first"/> otherwise. Used so only one copy
/// of a model is loaded at a time.
/// </summary>
public sealed class OneCopyModelEngine(ILocalModelEngine first, ILocalModelEngine second, Func<bool> useSecond)
    : ILocalModelEngine
{
    ILocalModelEngine Current => useSecond() ? second : first;

    public bool IsAvailable => Current.IsAvailable;

    public string? ModelId => Current.ModelId;

    public void Prepare() => Current.Prepare();

    public Task<string?> CompleteAsync(JsonObject request, CancellationToken ct) => Current.CompleteAsync(request, ct);

    public IDisposable Hold() => Current.Hold();
}

using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Asks the preferred engine while it has a model, and the fallback engine when it has none or
/// its request fails.
/// </summary>
public sealed class FallbackLocalModelEngine(ILocalModelEngine preferred, ILocalModelEngine fallback, Action<string>? log = null)
    : ILocalModelEngine
{
    ILocalModelEngine Current => preferred.IsAvailable ? preferred : fallback;

    public bool IsAvailable => preferred.IsAvailable || fallback.IsAvailable;

    public string? ModelId => Current.ModelId;

    public void Prepare() => Current.Prepare();

    public async Task<string?> CompleteAsync(JsonObject request, CancellationToken ct) =>
        (await AnswerAsync(request, ct).ConfigureAwait(false)).Text;

    /// <summary>Raised with each answer, saying which engine gave it.</summary>
    public event Action<LocalModelAnswer>? Answered;

    /// <summary>The answer, and whether the preferred engine gave it.</summary>
    public async Task<LocalModelAnswer> AnswerAsync(JsonObject request, CancellationToken ct)
    {
        if (preferred.IsAvailable)
        {
            try
            {
                // The request is copied: a node sent once belongs to that send's parent.
                var text = await preferred.CompleteAsync((JsonObject)request.DeepClone(), ct).ConfigureAwait(false);
                return Said(new LocalModelAnswer(text, Preferred: true));
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                log?.Invoke($"[local-model] preferred outcome=failed reason={e.GetType().Name} next=fallback");
            }
        }

        return Said(new LocalModelAnswer(await fallback.CompleteAsync(request, ct).ConfigureAwait(false), Preferred: false));
    }

    LocalModelAnswer Said(LocalModelAnswer answer)
    {
        Answered?.Invoke(answer);
        return answer;
    }

    public IDisposable Hold() => Current.Hold();
}

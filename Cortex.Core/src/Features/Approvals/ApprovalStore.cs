using System.Net.Http.Json;

namespace Cortex.Core.Features.Approvals;

/// <summary>
/// The approvals waiting on the user, read from the assistant's server (<c>v1/approvals/pending</c>)
/// and answered there (<c>v1/approvals/{id}/approve</c> or <c>/reject</c>). Changed fires with the
/// new state after every change, on whatever thread finished it. A failed fetch leaves the state as
/// it was and throws.
/// </summary>
public sealed class ApprovalStore
{
    /// <summary>How often polling re-reads the approvals.</summary>
    public static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(10);

    private readonly HttpClient http;
    private readonly TimeProvider clock;
    private readonly object gate = new();
    private readonly FeaturePoll poll;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ApprovalStore(HttpClient http, TimeProvider? clock = null)
    {
        this.http = http;
        this.clock = clock ?? TimeProvider.System;
        poll = new FeaturePoll(FetchPendingAsync, this.clock, PollInterval);
    }

    public event Action<ApprovalState>? Changed;

    public ApprovalState State { get; private set; } = ApprovalState.Empty;

    public async Task FetchPendingAsync()
    {
        var pending = await http.GetFromJsonAsync<List<Approval>>("v1/approvals/pending", FeatureJson.Options).ConfigureAwait(false);
        Update(new ApprovalState(pending ?? []));
    }

    /// <summary>Answers an approval; true when the server took the answer, after which it is no longer pending.</summary>
    public async Task<bool> DecideAsync(string id, bool approve)
    {
        var path = $"v1/approvals/{Uri.EscapeDataString(id)}/" + (approve ? "approve" : "reject");
        bool taken;
        try
        {
            using var response = await http.PostAsync(path, null).ConfigureAwait(false);
            taken = response.IsSuccessStatusCode;
        }
        catch (HttpRequestException)
        {
            taken = false;
        }
        if (taken)
        {
            lock (gate)
            {
                Update(new ApprovalState(State.Pending.Where(approval => approval.Id != id).ToList()));
            }
        }
        return taken;
    }

    /// <summary>Re-reads the approvals every <see cref="PollInterval"/> until <see cref="StopPolling"/>.</summary>
    public void StartPolling() => poll.Start();

    public void StopPolling() => poll.Stop();

    private void Update(ApprovalState next)
    {
        State = next;
        Changed?.Invoke(next);
    }
}

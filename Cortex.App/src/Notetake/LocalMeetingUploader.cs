using Cortex.Core.Desktop;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Notetake;

/// <summary>
/// Sends meetings recorded offline up to the account they were recorded under, once that account
/// has said yes. With no answer saved yet it raises <see cref="ChoiceNeeded"/> and sends nothing;
/// with a no it sends nothing. A sent meeting is noted so the next sweep skips it.
/// </summary>
public sealed class LocalMeetingUploader
{
    private readonly LocalMeetingStore meetings;
    private readonly LocalMeetingUploadChoice choices;
    private readonly IKeyValueStore sent;
    private readonly Func<string?> account;
    private readonly Func<LocalMeeting, CancellationToken, Task> upload;

    /// <param name="account">The signed-in account; null when signed out.</param>
    /// <param name="upload">Sends one meeting; throws when it could not.</param>
    public LocalMeetingUploader(LocalMeetingStore meetings, LocalMeetingUploadChoice choices, IKeyValueStore sent,
        Func<string?> account, Func<LocalMeeting, CancellationToken, Task> upload)
    {
        this.meetings = meetings;
        this.choices = choices;
        this.sent = sent;
        this.account = account;
        this.upload = upload;
    }

    /// <summary>Raised with the account whose answer is needed before its meetings can go up.</summary>
    public event Action<string>? ChoiceNeeded;

    /// <summary>
    /// Sends the signed-in account's kept meetings that have not gone up yet. A failed send stops
    /// the sweep; the meetings left go on the next one.
    /// </summary>
    public async Task UploadPendingAsync(CancellationToken ct)
    {
        if (account() is not { } owner)
            return;
        var pending = meetings.All()
            .Where(meeting => meeting.OwnerId == owner && meeting.Status == LocalMeetingStatus.Kept
                && sent.GetString(SentKey(meeting.Id)) is null)
            .ToList();
        if (pending.Count == 0)
            return;
        switch (choices.For(owner))
        {
            case null:
                ChoiceNeeded?.Invoke(owner);
                return;
            case false:
                return;
        }
        foreach (var meeting in pending)
        {
            ct.ThrowIfCancellationRequested();
            await upload(meeting, ct).ConfigureAwait(false);
            sent.SetString(SentKey(meeting.Id), "true");
        }
    }

    private static string SentKey(string id) => "offline.meeting_uploaded." + id;
}

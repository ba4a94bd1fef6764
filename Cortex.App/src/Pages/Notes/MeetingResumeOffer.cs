namespace Cortex.App.Pages.Notes;

/// <summary>
/// The way back to the conversation a meeting took over: once a call was handed to a meeting
/// and that meeting was saved, its note offers to go back to the assistant, until the offer is
/// taken or another meeting is saved.
/// </summary>
public sealed class MeetingResumeOffer
{
    private string? offered;
    private bool handedOver;
    private bool endedHandedOver;

    /// <param name="offered">The meeting already on offer, if any.</param>
    public MeetingResumeOffer(string? offered) => this.offered = offered;

    /// <summary>Goes back to the conversation after the meeting with this id.</summary>
    public Action<string>? Resume { get; set; }

    /// <summary>A call was handed over to the meeting starting now.</summary>
    public void HandedOver() => handedOver = true;

    /// <summary>The meeting has ended, saved or not; whether it took over a call is kept for its save.</summary>
    public void MeetingEnded()
    {
        endedHandedOver = handedOver;
        handedOver = false;
    }

    /// <summary>The meeting that just ended was saved: it offers the way back when it took over a call.</summary>
    public void MeetingSaved(string id)
    {
        offered = endedHandedOver ? id : null;
        endedHandedOver = false;
    }

    /// <summary>Whether the note with this id offers the way back.</summary>
    public bool Offers(string id) => offered is not null && offered == id;

    /// <summary>Takes the offer, so it is not made again.</summary>
    public void Take(string id)
    {
        if (Offers(id)) offered = null;
    }
}

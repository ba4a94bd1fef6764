/*
 * Tests the ticket-form card view model against a store that sends to a fake desktop. The view
 * model reads and writes the store's draft for its form id and enables submitting only while the
 * store holds that form. It reports submit and cancel to the desktop through ITicketFormTransport.
 * The Desktop fake records each call as one line of text so the tests can compare the exact
 * traffic.
 */
using Cortex.App.Call.TicketForm;
using Cortex.Core.Features.TicketForm;

namespace Cortex.Tests.Call;

public class TicketFormCardTests
{
    /// <summary>The desktop that files tickets: the outside end of the store's transport.</summary>
    sealed class Desktop : ITicketFormTransport
    {
        public readonly List<string> Sent = [];
        /// <summary>
        /// A null destination id is recorded as "-", so a typed destination can be told apart from
        /// a picked one.
        /// </summary>
        public void Submit(string formId, string title, string description, string destination, string destinationId) =>
            Sent.Add($"submit {formId} {title} | {description} | {destination} | {destinationId ?? "-"}");
        public void Cancel(string formId) => Sent.Add($"cancel {formId}");
    }

    /// <summary>
    /// By default the card has an empty title, an empty destination and no destinations to pick
    /// from.
    /// </summary>
    static TicketFormCard Card(string title = "", params TicketDestination[] destinations) => new()
    {
        Id = "form-1",
        Tracker = "linear",
        TrackerLabel = "Linear",
        DestinationKind = "team",
        Title = title,
        Description = "",
        Destination = "",
        Destinations = destinations,
    };

    /// <summary>
    /// When register is false, the store never gets the card, which lets a test show a form the
    /// store does not hold.
    /// </summary>
    static (TicketFormCardViewModel Card, TicketFormStore Store, Desktop Desktop) Make(TicketFormCard card, bool register = true)
    {
        var desktop = new Desktop();
        var store = new TicketFormStore(desktop, null);
        if (register) store.Register(card);
        return (new TicketFormCardViewModel(store, card, _ => { }, new InlineContext()), store, desktop);
    }

    [Fact]
    public void Filling_and_submitting_files_the_ticket_through_the_store()
    {
        var (vm, _, desktop) = Make(Card());
        Assert.Equal("New Linear ticket", vm.Heading);
        Assert.Equal("Team", vm.DestinationLabel);
        // The heading comes from TrackerLabel and the label from DestinationKind. With no
        // destinations to offer, the user types one.
        Assert.True(vm.IsTypingDestination);

        vm.Title = "Checkout times out";
        vm.Description = "Saved cards spin for 30 seconds.";
        vm.Destination = "Payments";
        Assert.True(vm.HasDestination);
        Assert.True(vm.SubmitCommand.CanExecute(null));

        vm.SubmitCommand.Execute(null);

        // The destination was typed, so no id goes out and the line ends in "-".
        Assert.Equal(["submit form-1 Checkout times out | Saved cards spin for 30 seconds. | Payments | -"], desktop.Sent);
        // Submitting locks the form and shows "filing…" while the desktop files the ticket.
        Assert.True(vm.IsSubmitting);
        Assert.Equal("filing…", vm.Substatus);
        Assert.False(vm.IsEditable);

        // A late keystroke cannot reopen the form.
        vm.Title = "Something else";
        Assert.Equal("Checkout times out", vm.Title);
    }

    [Fact]
    public void An_empty_title_cannot_be_submitted()
    {
        var (vm, _, desktop) = Make(Card());
        // A title of only spaces counts as empty. Submitting is then refused by the command and by
        // the Submit key, and the phase stays Review.
        vm.Title = "   ";

        Assert.False(vm.CanSubmit);
        Assert.False(vm.SubmitCommand.CanExecute(null));
        Assert.False(vm.Handle(TicketFormKeyAction.Submit));
        vm.SubmitCommand.Execute(null);
        Assert.Empty(desktop.Sent);
        Assert.Equal(TicketFormPhase.Review, vm.Phase);
    }

    [Fact]
    public void The_picker_offers_the_resolved_destinations_then_other()
    {
        var card = Card("Checkout times out",
            new TicketDestination { Id = "team-1", Name = "Payments", Key = "PAY" },
            new TicketDestination { Id = "team-2", Name = "Mobile", Key = "MOB" });
        var (vm, _, desktop) = Make(card);
        // The picker lists the card's destinations and then "Other…". "Other…" starts selected
        // because the card's destination is empty.
        Assert.Equal(["Payments", "Mobile", "Other…"], vm.Candidates.Select(c => c.Name));
        Assert.Same(TicketDestinationOption.Other, vm.SelectedOption);

        // Choosing a candidate sets Destination to its name and ends typing, so the submit carries
        // team-2.
        vm.SelectedOption = vm.Candidates[1];
        Assert.Equal("Mobile", vm.Destination);
        Assert.False(vm.IsTypingDestination);

        vm.SubmitCommand.Execute(null);
        // The description is empty, so two spaces appear between the bars.
        Assert.Equal(["submit form-1 Checkout times out |  | Mobile | team-2"], desktop.Sent);
    }

    [Fact]
    public void Cancelling_strikes_the_card_and_tells_the_desktop()
    {
        var (vm, _, desktop) = Make(Card("Checkout times out"));
        // The Cancel key tells the desktop, strikes the card and returns true. A second Cancel
        // finds nothing to cancel and returns false.
        Assert.True(vm.Handle(TicketFormKeyAction.Cancel));

        Assert.Equal(["cancel form-1"], desktop.Sent);
        Assert.True(vm.IsStruck && vm.IsNotFiled);
        Assert.Equal("Not filed", vm.Substatus);
        Assert.Equal(TicketFormTone.Muted, vm.Tone);
        Assert.False(vm.Handle(TicketFormKeyAction.Cancel));
    }

    [Fact]
    public void A_form_the_store_does_not_hold_is_shown_but_takes_nothing()
    {
        var card = Card("Checkout times out");
        var (vm, store, desktop) = Make(card, register: false);

        // The card still shows, but it takes no edits and no submit, and the store holds no draft
        // for the form.
        Assert.True(vm.IsFormShown);
        Assert.False(vm.IsEditable);
        Assert.False(vm.SubmitCommand.CanExecute(null));
        vm.Title = "Other";
        vm.SubmitCommand.Execute(null);
        Assert.Empty(desktop.Sent);
        Assert.Null(store.Draft(card.Id));

        // Once the form arrives the card comes alive.
        store.Register(card);
        // Registering the form later makes the same view model able to submit, using the card's
        // title.
        Assert.True(vm.CanSubmit);
    }
}

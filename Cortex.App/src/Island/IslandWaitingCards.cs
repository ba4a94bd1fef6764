/*
 * Turns the call's waiting states into orb dropdown cards. Of reads the call's flags once and
 * hands them to IslandWaitings.From to pick one state. Model then rebuilds that state's card from
 * the live call, re-checking the condition where a card needs data, so a state the call has since
 * left yields null. Every button is wrapped by Run, which checks CanExecute again when it is
 * pressed.
 */
namespace Cortex.App.Island;

using System;
using System.Collections.Generic;
using System.Linq;
using Cortex.App.Call.McpApproval;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Wire.Desktop;

/// <summary>
/// Maps the call's waiting states into orb dropdown cards: working offline, microphone
/// access off, a failed call with its recovery actions, tool approval, a desktop task
/// waiting on the person, and a request to place a call. Each comes out as the same
/// <see cref="IslandCardModel"/> the drawing consumes.
/// </summary>
public static class IslandWaitingCards
{
    /// <summary>
    /// Brand text that titles every card bar and labels the assistant's replies on the offline
    /// card.
    /// </summary>
    const string Cortex = "On-Device assistant for OEMs";

    /// <summary>
    /// The waiting card for the call's current state, or <c>null</c> when nothing
    /// holds the call for the person.
    /// </summary>
    public static IslandWaiting? Of(CallViewModel call)
    {
        var offline = call.ShowsOffline;
        var trouble = IslandCallLines.Trouble(call);
        // Microphone-off is a kind of failure, so it needs a failed trouble as well as a denied
        // microphone, and it is raised only on Windows, where the settings link below opens.
        var micOff = trouble is { Failed: true } && call.Snapshot.MicDenied
            && OperatingSystem.IsWindows();
        var failed = trouble is { Failed: true };
        var toolApproval = Approvals(call).Any();
        var deciding = AskingTask(call) is not null;
        var connecting = call.IsActive && call.IslandConnect?.Asking is not null;
        return IslandWaitings.From(offline, micOff, failed, toolApproval, deciding, connecting);
    }

    /// <summary>
    /// The card for <paramref name="waiting"/>, or <c>null</c> when the call has
    /// since moved past it.
    /// </summary>
    public static IslandCardModel? Model(CallViewModel call, IslandWaiting waiting) =>
        waiting switch
        {
            IslandWaiting.Offline => Offline(call),
            IslandWaiting.MicOff => MicOff(call),
            IslandWaiting.CallFailed when IslandCallLines.Trouble(call) is { Failed: true } trouble =>
                Failed(call, trouble),
            IslandWaiting.ToolApproval => ToolApproval(call),
            IslandWaiting.DesktopTask when AskingTask(call) is { } task => Task(task),
            IslandWaiting.Connect when call.IslandConnect is { Asking: { } request } connect =>
                IslandConnectCards.Model(request, connect.Route(request), () => connect.Connect(request),
                    connect.StopAsking),
            _ => null
        };

    /// <summary>The task the person can still stop: the call's most recent one still going.</summary>
    public static DesktopTaskLineViewModel? StoppableTask(CallViewModel call) =>
        call.Transcript.Select(row => row.Payload).OfType<DesktopTaskLineViewModel>()
            .LastOrDefault(task => task.IsActive && task.StopCommand.CanExecute(null));

    /// <summary>
    /// Takes the latest transcript task that asks for a decision, so an older asking task is hidden
    /// behind a newer one. It is null when none asks.
    /// </summary>
    static DesktopTaskLineViewModel? AskingTask(CallViewModel call)
    {
        return call.Transcript.Select(row => row.Payload).OfType<DesktopTaskLineViewModel>()
            .LastOrDefault(task => task.AsksDecision);
    }

    /// <summary>
    /// Local approvals come before plugin ones and carry true. ToolApproval focuses the first
    /// pending entry, so a local request leads.
    /// </summary>
    static IEnumerable<(McpActionApprovalCardViewModel Card, bool IsLocal)> Approvals(CallViewModel call) =>
        call.LocalApprovals.Select(card => (card, true))
            .Concat(call.McpApprovals.Select(card => (card, false)));

    /// <summary>
    /// Both close labels run EndCommand; the label reads "End" only while the offline screen is
    /// listening.
    /// </summary>
    static IslandCardModel Offline(CallViewModel call)
    {
        var listens = call.OfflineScreen?.Listens == true;
        var bar = new IslandCardBar(IslandCardSkin.Cortex, Cortex, "Working offline", null,
            Run(call.EndCommand), listens ? "End" : "Close") { Mark = IslandCardMark.Offline, NamesClose = true };

        // Confirming leads when it is offered; otherwise a missing model offers its
        // download, then a speech server gone quiet its restart.
        var confirming = call.OffersOfflineConfirm;
        // Only one primary shows, tried in order: confirm, model download, speech server restart,
        // none.
        IslandCardAction? primary = confirming
            ? new IslandCardAction("Confirm", true,
                Run(call.OfflineConfirmCommand))
            : call.OffersModelDownload
                ? new IslandCardAction("Download the offline model", true,
                    Run(call.ModelDownloadCommand))
                : call.OffersSpeechServerRestart
                    ? new IslandCardAction("Restart speech server", true,
                        Run(call.SpeechServerRestartCommand))
                    : null;
        var rows = new List<IslandCardRow>();
        var talk = IslandCallLines.Talk(call.Transcript, call.InterimUserText, call.StreamingAgentText);
        if (talk is not null)
        {
            // When the latest talk is the assistant's, Heard holds the person's question;
            // otherwise Words is what the person said.
            var asked = talk.FromCortex ? talk.Heard : talk.Words;
            if (!string.IsNullOrEmpty(asked))
            {
                rows.Add(new IslandCardLine("asked", asked, IslandCardLineStyle.Dim, IslandCardGlyph.None, 2, null, false)
                { Label = IslandWaitingText.You });
            }

            // A reply from the assistant keeps the question above it.
            if (talk.FromCortex)
            {
                rows.Add(new IslandCardLine("answer", talk.Words, IslandCardLineStyle.Plain, IslandCardGlyph.None, 3, null, false)
                { Label = Cortex });
            }
        }

        rows.Add(new IslandCardLine("headline", call.StatusLine, IslandCardLineStyle.Paragraph, IslandCardGlyph.None, 3, null, false));
        var preparing = call.SpeechServerPreparing;
        if (preparing is not null)
        {
            rows.Add(new IslandCardLine("preparing", preparing, IslandCardLineStyle.Dim, IslandCardGlyph.None, 1, null, false));
        }

        // The key names the optional rows present, so the card's identity changes when a row
        // appears or leaves. For example, a reply with its question while the server prepares
        // gives "waiting-offline-asked-answer-preparing"; no talk and no preparing gives
        // "waiting-offline".
        return new IslandCardModel(
                string.Join('-',
                    rows.Where(row => row.Key != "headline").Select(row => row.Key).Prepend("waiting-offline")),
                bar, rows, null, primary)
            {
                // Cancel appears only next to Confirm.
                Secondary = confirming
                    ? new IslandCardAction("Cancel", true, Run(call.OfflineCancelCommand))
                    : null,
                Announcement = call.StatusLine
            };
    }

    /// <summary>
    /// "Maybe later" ends the call. The primary opens the Windows microphone privacy page rather
    /// than retrying.
    /// </summary>
    static IslandCardModel MicOff(CallViewModel call)
    {
        var bar = new IslandCardBar(IslandCardSkin.Cortex, Cortex, IslandWaitingText.MicOffTitle, null,
            Run(call.EndCommand), IslandWaitingText.MaybeLater) { Mark = IslandCardMark.MicOff, NamesClose = true };
        return new IslandCardModel("waiting-mic", bar,
            new IslandCardRow[] { new IslandCardLine("detail", IslandWaitingText.MicOffDetail, IslandCardLineStyle.Paragraph, IslandCardGlyph.None, 4, null, false) },
            null, new IslandCardAction(IslandWaitingText.EnableMicrophone, true, () =>
                    call.OpenLink(new Uri("ms-settings:privacy-microphone"))))
        { Announcement = $"{IslandWaitingText.MicOffTitle}. {IslandWaitingText.MicOffDetail}" };
    }

    static IslandCardModel Failed(CallViewModel call, IslandTrouble trouble)
    {
        var offer = call.RuntimeOffer;
        var bar = new IslandCardBar(IslandCardSkin.Cortex, Cortex, trouble.Status, null,
            Run(call.EndCommand), "End") { Mark = IslandCardMark.Alert, NamesClose = true };
        var detail = trouble.Message ?? string.Empty;
        // With StartAndRetry the runtime is already starting, so the detail says so and no primary
        // is offered below.
        if (offer == VoiceRuntimeCallOffer.StartAndRetry)
        {
            detail += " Starting it now…";
        }

        // Recovery actions show only when the trouble is dead.
        var repairLine = trouble.Dead;
        // StartOrInstall and Reinstall offer the runtime link; any other offer except
        // StartAndRetry offers a plain retry.
        IslandCardAction? hasRepair = repairLine
            ? offer is VoiceRuntimeCallOffer.StartOrInstall or VoiceRuntimeCallOffer.Reinstall
                ? new IslandCardAction(call.VoiceRuntimeLinkText, true, Run(call.VoiceRuntimeCommand))
                : offer == VoiceRuntimeCallOffer.StartAndRetry
                    ? null  // starting is already underway; offering another retry races it
                    : new IslandCardAction("Try again", true, () => call.StartAsync())
            : null;
        var primary = hasRepair;

        var failed = new IslandCardModel("waiting-failed", bar,
            new IslandCardRow[] { new IslandCardLine("detail", detail, IslandCardLineStyle.Paragraph, IslandCardGlyph.None, 4, null, false) },
            null, primary)
        {
            // Work offline needs a dead trouble that can work offline and a command to run;
            // missing any of these leaves no secondary.
            Secondary = repairLine && trouble.WorksOffline
                ? call.WorkOfflineCommand is { } work
                    ? new IslandCardAction("Work offline", true, Run(work))
                    : null
                : null,
            Announcement = trouble.Spoken
        };
        // Set after construction so the secondary leads over the primary on this card.
        failed.SecondaryLeads = true;
        return failed;
    }

    static IslandCardModel ToolApproval(CallViewModel call)
    {
        var approvals = Approvals(call).ToList();
        // Pending means still accepting a decision. With none pending, the first approval of any
        // kind is shown so its outcome can still be read.
        var pending = approvals.Where(item => item.Card.AcceptsDecision).ToList();
        var focused = pending.Count > 0 ? pending[0] : approvals.FirstOrDefault();
        // An empty list gives a default tuple whose Card is null.
        var (card, isLocal) = focused.Card is not null ? focused : default!;
        if (card is null)
        {
            // No approval at all gives null, which Model passes on as no card.
            return null!;
        }

        // Counts the pending approvals other than the shown one: with three pending the bar reads
        // "2 more waiting". With none pending it stays at zero.
        var remaining = Math.Max(pending.Count - 1, 0);
        // Deny is wired only while the card accepts a decision; otherwise the close button has no
        // action.
        var bar = new IslandCardBar(IslandCardSkin.Cortex, Cortex, card.Title,
            remaining > 0 ? IslandWaitingText.MoreWaiting(remaining) : null,
            card.AcceptsDecision ? Run(card.DenyCommand) : null, "Deny")
        { Mark = isLocal ? IslandCardMark.Tool : IslandCardMark.Plugin, NamesClose = true };

        var lines = new List<IslandCardRow> { new IslandCardLine("tool", card.ToolLine, IslandCardLineStyle.Detail, IslandCardGlyph.None, 1, null, false) { Label = IslandWaitingText.Tool } };
        if (card.IsDestructive)
        {
            lines.Add(new IslandCardLine("destructive", card.DestructiveText, IslandCardLineStyle.Warning, IslandCardGlyph.Warning, 2, null, false));
        }

        // The inputs are shown as code; edits reach Ignore, which drops them.
        lines.Add(new IslandCardField("inputs", "Inputs",
            card.Inputs, "Inputs", false, true, Ignore, null, null) { Code = true });
        // Sending shows while the decision is in flight; once finished, the outcome shows, good or
        // warning by success.
        var notice = card.IsDeciding
            ? new IslandCardNotice("Sending…", IslandCardTone.Waiting, null, null)
            : card.IsFinished
                ? new IslandCardNotice(card.OutcomeText,
                    card.Succeeded ? IslandCardTone.Good : IslandCardTone.Warning, null, null)
                : null;

        // The card id in the key keeps each approval a separate card as the focus moves.
        return new IslandCardModel("waiting-tool-" + card.Id, bar, lines, notice,
            card.AcceptsDecision
                ? new IslandCardAction("Approve", true, Run(card.ApproveCommand))
                : null)
        {
            // Always allow shows only while a decision is accepted and the card offers it.
            Secondary = card.AcceptsDecision && card.OffersAlwaysAllow
                ? new IslandCardAction("Always allow", true, Run(card.AlwaysAllowCommand))
                : null,
            Announcement = notice?.Text ?? card.Title
        };
    }

    static IslandCardModel Task(DesktopTaskLineViewModel task)
    {
        // Awaiting a decision asks for approval of a step; any other phase waits for the person to
        // let the task run.
        var waiting = task.Phase == DesktopTaskPhase.AwaitingDecision;
        var bar = new IslandCardBar(IslandCardSkin.Cortex, Cortex, task.Title, null,
            Run(task.NotNowCommand), "Not now") { Mark = IslandCardMark.Computer, NamesClose = true };
        // Awaiting a decision, or a task without a plan, shows its current activity. Otherwise the
        // plan is numbered from one, so ["Open file", "Save"] becomes "1. Open file\n2. Save".
        var step = waiting || task.PlanSteps.Count == 0
            ? task.Activity ?? string.Empty
            : string.Join("\n", task.PlanSteps.Select(
                (line, at) => IslandWaitingText.PlanStep(at + 1, line)));
        var status = waiting ? IslandWaitingText.StepNeedsOk : IslandWaitingText.WaitingToLetItWork;
        var message = new IslandCardField("message", status, step, task.Title,
            false, true, Ignore, null, null);
        var lines = new List<IslandCardRow> { new IslandCardLine("status", status, IslandCardLineStyle.Warning, IslandCardGlyph.Waiting, 2, null, false), message };
        var allow = waiting ? "Allow" : "Let it work";
        // Allow is enabled only while the command can run and has not been sent; AllowSent is also
        // passed on to the action.
        return new IslandCardModel("waiting-task-" + task.CallId, bar, lines, null,
            new IslandCardAction(allow,
                task.AllowCommand.CanExecute(null) && !task.AllowSent, Run(task.AllowCommand), false, task.AllowSent))
        {
            Announcement = $"{task.Title}. {status}"
        };
    }

    /// <summary>
    /// CanExecute is checked at press time, not at build time, so pressing a card the command no
    /// longer accepts does nothing.
    /// </summary>
    static Action Run(System.Windows.Input.ICommand command)
    {
        return () =>
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        };
    }

    /// <summary>
    /// Discards text from editable fields whose edits go nowhere.
    /// </summary>
    static void Ignore(string text)
    {
    }
}

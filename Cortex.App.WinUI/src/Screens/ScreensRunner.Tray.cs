/*
 * Shoots one floating island state per call. The shot name is split into a top or bottom
 * placement, a bare state and an optional switcher flag. Any scripted meeting, call or offline
 * panel the state needs is staged on the shared shell. A fresh IslandWindow is then driven into
 * the state and rendered over a grey backdrop, either its menu anchor or its whole root. Once the
 * window exists, the finally block closes it and undoes what was staged on the shell, so the next
 * shot starts from a plain shell.
 */
using System;
using System.Threading.Tasks;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

using Cortex.App.Call;
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.App.ViewModels;

namespace Cortex.App.Screens;

public sealed partial class ScreensRunner
{
    /// <summary>
    /// Whether the shot's call holds the call <em>screen</em> rather than a panel.
    /// <see cref="IslandWindow.RevealCallScreen"/> is used only while this holds.
    /// </summary>
    private static bool HoldsCallScreen(CallViewModel call)
        => IslandCallLines.Reasons(new IslandCallFacts(
               call.Transcript, call.ShowsOffline, call.HasLocalApprovals || call.HasMcpApprovals)).HasFlag(IslandCallReasons.HoldsCallScreen);

    /// <summary>The island's Modes menu source.</summary>
    private ModesMenuSource Modes() => this.shell.ModesMenu("orb_menu");

    /// <summary>Shoots one floating island state.</summary>
    private async Task<string?> ShootIslandAsync(string shot, string path)
    {
        var top = ScreenFixtures.IslandAtTop(shot);
        var bare = ScreenFixtures.IslandBare(shot);
        // The switcher flag is honoured only at the top edge; a bottom shot keeps the suffix in
        // its bare name.
        var switcher = top && bare is not null && bare.EndsWith(SwitcherSuffix, StringComparison.Ordinal);
        // Strips the suffix so the rest of the method sees the plain state, e.g. "x-switcher"
        // becomes "x".
        if (switcher) bare = bare![..^SwitcherSuffix.Length];
        if (ScreenFixtures.IslandStateFor(bare!) is not { } state)
            return "unknown island state '" + bare + "'";
        var call = ScreenFixtures.IslandPanelCall(bare!);
        // A meeting shot uses the bare state name itself as the meeting to start.
        var meeting = NotesScreens.IsMeeting(bare!) ? bare : null;
        if (meeting != null)
        {
            // Refused for a bottom island; on success the shell's IslandMeeting is live and its
            // Recording is copied into the state below.
            if (await this.StartIslandMeetingAsync(meeting, top) is { } fault) return fault;
            state = state with { Meeting = this.shell.IslandMeeting?.Recording };
        }
        if (call != null)
        {
            if (this.calls == null) return "this run has no scripted call";
            // The call is summoned through the scripted session before HideCallForSettings runs;
            // this.shell.Call is still read further down for the call view, the caption alert and
            // HoldsCallScreen.
            if (await CallScreens.ShowAsync(call, this.shell, this.calls) is { } error) return error;
            this.shell.HideCallForSettings();
        }
        if (bare == "working-offline-panel")
        {
            if (this.calls == null) return "this run has no scripted call";
            // This state starts from an idle call: any shown call is hidden and the session is set
            // idle, then given Settle before the offline panel is placed.
            await CallScreens.HideAsync(this.shell);
            this.calls.Show(CallSnapshot.Idle);
            await Task.Delay(Settle);
            if (OfflineScreens.ShowInPanel(this.shell, this.calls) is { } fault) return fault;
        }
        // A new window per shot, with in-memory settings, so no island setting persists between
        // shots.
        var window = new IslandWindow(new InMemoryIslandSettings { AtTopEdge = top });
        window.ModesPicker = new ModesPickerViewModel(() => this.Modes());
        window.Meeting = meeting == null ? null : this.shell.IslandMeeting;
        var rendered = window;
        // Only a state whose panel grows carries the call view.
        if (call != null && ScreenFixtures.IslandGrows(bare))
            rendered.CallContent = new CallView(this.shell.Call);
        // Holds either the string RenderAsync returned or an exception caught below; shotted
        // records that a render actually ran.
        object? failure = null;
        var shotted = 0;
        try
        {
            rendered.Show();
            // Over a call, the island's caption carries the call alert.
            rendered.SetState(call != null
                ? state with { CallAlert = IslandCaption.CallAlert(true, this.shell.Call.StatusLineState) }
                : state);
            if (ScreenFixtures.IslandHovers(bare)) rendered.HoldHover();
            if (ScreenFixtures.DoneLineFor(bare) is { } line) rendered.ShowDoneLine(line, sweep: false);
            // Opens on the mode menu or the assistant panel, per the fixture; a meeting shot
            // replaces this content below.
            if (ScreenFixtures.IslandGrows(bare)) rendered.ShowPanel(ScreenFixtures.IslandOpensOnModes(bare)
                ? IslandPanelContent.ModeMenu : IslandPanelContent.Assistant);
            // A call that holds the call screen reveals it; anything else morphs open to the panel.
            if (ScreenFixtures.IslandGrows(bare))
            {
                // The call screen is revealed only for a top island over a call whose facts
                // include HoldsCallScreen; every other growing state just morphs open.
                if (top && call != null && ScreensRunner.HoldsCallScreen(this.shell.Call))
                    rendered.RevealCallScreen();
                else rendered.Morph(true);
            }
            if (meeting != null)
            {
                rendered.ShowPanel(IslandPanelContent.Meeting);
                rendered.Morph(true);
            }
            if (switcher) rendered.HoldSwitcher();
            await Task.Delay(Settle);
            // Read back runs after Settle so the call view is mounted in the island's tree before
            // ReadBack is called.
            if (CallScreens.ReadsBack(call)) await ReadBackAsync(rendered.RootElement);
            if (ScreenFixtures.IslandMenuOpens(bare))
            {
                rendered.MenuState = () => top ? ScreenFixtures.TopMenuState : ScreenFixtures.MenuState;
                rendered.MenuShowsShrink = ScreenFixtures.IslandMenuShowsShrink(bare);
                // Returning here still runs the outer finally, so the window closes and any call
                // or meeting is cleared.
                if (await rendered.OpenMenuAsync() is not { } anchor) return "the island's menu did not open";
                await Task.Delay(Settle);
                // Only the menu's anchor is rendered, with no popup overlay; the inner finally
                // closes the menu before the outer one closes the window.
                try { failure = await this.RenderAsync(anchor, path, backdrop: (0x80, 0x80, 0x80)); }
                finally { rendered.CloseMenu(); }
            }
            else failure = await this.RenderAsync(
                rendered.RootElement, path, backdrop: (0x80, 0x80, 0x80), popups: call != null);
            // Set even when RenderAsync returned an error string, so that string still reaches the
            // caller.
            shotted = 1;
        }
        catch (Exception error) { failure = error; }
        finally
        {
            rendered.Close();
            // A shot that summoned a call must not leave it for the next one.
            if (call != null) await CallScreens.HideAsync(this.shell);
            if (bare == "working-offline-panel") OfflineScreens.Hide(this.shell);
            // The meeting ends with its shot.
            if (meeting != null) await NotesScreens.EndAsync(this.shell);
        }
        // An exception is rethrown only after cleanup, keeping its original stack.
        if (failure is Exception thrown) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(thrown).Throw();
        // After a render this is its error string, null on success.
        return shotted == 1 ? (string?)failure : null;
    }

    /// <summary>Starts the shot's meeting from the scripted note session.</summary>
    private async Task<string?> StartIslandMeetingAsync(string state, bool top)
    {
        // ShootIslandAsync reaches this with the shot's own placement, so a bottom meeting shot
        // fails here.
        if (!top) return "a meeting shows only in the top island";
        if (this.notes == null) return "this run has no scripted note";
        return await NotesScreens.ShowAsync(state, this.shell, this.notes, this.services.KeyValues);
    }

    /// <summary>Has every mounted call view read back, then waits for the tree to settle.</summary>
    private static async Task ReadBackAsync(DependencyObject root)
    {
        ReadBackCalls(root);
        await Task.Delay(Settle);
    }

    /// <summary>Has every mounted call view read back, recursively.</summary>
    internal static void ReadBackCalls(DependencyObject node)
    {
        // Depth-first: after a CallView reads back, its children are still walked, so nested call
        // views read back too.
        if (node is CallView call) call.ReadBack();
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
            ReadBackCalls(VisualTreeHelper.GetChild(node, i));
    }
}

/*
 * Checks how the island host routes a call between the island's pill and the main window, using
 * two fakes that record what they are told. A call goes to the main window when the island is
 * unavailable, when it is asked for by surface, or once the island is hidden. Otherwise it starts
 * in the pill after the pill drops. A wake too old to act on is dropped and logged. A wake that
 * arrives while the panel is folding waits for the fold's Shrunk event before the call starts.
 * Clicks open the modes panel.
 */
using Cortex.App.Composition;
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.App.ViewModels;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.PushToTalk;

public sealed class IslandHostTests
{
    [Fact]
    public async Task The_island_carries_a_call_from_its_pill_and_hands_it_to_the_main_window_when_hidden()
    {
        // No UI thread here: the host runs each change where it is asked.
        SynchronizationContext.SetSynchronizationContext(null);
        await using var rig = new CallRig();
        var shell = new ShellViewModel(rig.Call);
        var window = new Window();
        var main = new MainWindow();
        var log = new List<string>();
        // The host pins to the top edge, reads no displays and always gets the same fake window,
        // so its state can be checked after each step.
        using var host = new IslandHost(shell, new InMemoryIslandSettings { AtTopEdge = true }, main, () => window, log.Add, displays: () => []);
        var presented = 0;
        host.Presented += () => presented++;

        // Not up yet: the main window takes the call.
        host.PresentCall();
        // The island is not yet available, so the main window takes the call.
        Assert.Equal(1, main.Calls);
        host.SetAvailable(true);
        // Becoming available shows the island without putting it in a call.
        Assert.True(host.IsShowing);
        Assert.False(window.State!.InCall);

        // With the island up, the same request starts the call in the pill, raises Presented once
        // and drops the pill first.
        host.PresentCall();
        await CallRig.Until(() => rig.Call.Phase == CallPhase.Live, "the island's call");
        Assert.True(host.HostsCallAtTop);
        Assert.Equal(1, presented);
        Assert.True(window.Dropped);
        // The pill state is drawn after the call goes live, so this waits rather than asserts at
        // once.
        await CallRig.Until(() => window.State!.InCall, "the call drawn in the pill");
        Assert.Contains("[island] call starts in the pill outcome=ok", log);

        host.SetAvailable(false);
        // Hiding the island takes the call out of it, hides the window and hands the call to the
        // main window, which brings its count to 2.
        Assert.False(host.CallInIsland || window.IsVisible);
        Assert.Equal(2, main.Calls);
    }

    [Fact]
    public async Task A_stale_wake_is_dropped_a_folding_island_defers_and_a_click_opens_the_modes()
    {
        // No UI thread here: the host runs each change where it is asked.
        SynchronizationContext.SetSynchronizationContext(null);
        await using var rig = new CallRig();
        var shell = new ShellViewModel(rig.Call);
        var window = new Window();
        var main = new MainWindow();
        var log = new List<string>();
        using var host = new IslandHost(shell, new InMemoryIslandSettings { AtTopEdge = true }, main, () => window, log.Add, displays: () => []);
        host.SetAvailable(true);

        // A wake a minute old is logged as stale and starts nothing.
        host.PresentWake(DateTimeOffset.UtcNow - TimeSpan.FromMinutes(1));
        Assert.Contains("[island] stale wake dropped", log);
        // Asking for the main window surface routes the call there even though the island is up.
        host.PresentCall(CallSurface.MainWindow);
        Assert.Equal(1, main.Calls);

        window.Click();
        Assert.Equal(IslandPanelContent.Modes, window.PanelContent);
        Assert.Contains("[island] clicked outcome=modes_opened", log);

        // A wake heard while the panel folds waits for the fold, then starts the call.
        window.Phase = IslandPhase.Shrinking;
        host.PresentWake(DateTimeOffset.UtcNow);
        // While the window reports Shrinking the wake is held, so no call is in the island yet.
        Assert.False(host.CallInIsland);
        // Fold raises Shrunk, which releases the held wake and starts the call.
        window.Fold();
        await CallRig.Until(() => rig.Call.Phase == CallPhase.Live, "the woken call");
        Assert.True(host.CallInIsland);
    }

    /// <summary>The main window, a WinUI window: counts what it is asked to show.</summary>
    sealed class MainWindow : IIslandHost
    {
        public int Shows { get; private set; }
        public int Calls { get; private set; }
        public void Show() => Shows++;
        public void PresentCall() => Calls++;
    }

    /// <summary>The island's WinUI window: keeps what it is told, and lets the test click and fold it.</summary>
    sealed class Window : IIslandWindow
    {
        /// <summary>
        /// Only Clicked and Shrunk keep their handlers; the other events have empty accessors, so
        /// the host's subscriptions to them never fire.
        /// </summary>
        public event EventHandler<IslandClickedEventArgs>? Clicked;
        public event EventHandler? Shrunk;
        public event EventHandler? ModeTabClicked { add { } remove { } }
        public event EventHandler? StopDictationClicked { add { } remove { } }
        public event Action<IslandMenuItemKind>? MenuChosen { add { } remove { } }
        public event Action<CortexMode>? ModeChosen { add { } remove { } }
        public event Action<IslandWingButton>? WingPressed { add { } remove { } }

        public Func<IslandMenuState?>? MenuState { get; set; }
        public bool IsVisible { get; private set; }
        public bool IsPanelOpen { get; private set; }
        public IslandPhase Phase { get; set; }
        public IslandPanelContent PanelContent { get; private set; }
        public bool IsFullCall => false;
        public bool PillOut => true;
        public bool PickedCallOpens => false;
        public IslandState? State { get; private set; }
        public bool Dropped { get; private set; }

        public void Click() => Clicked?.Invoke(this, new IslandClickedEventArgs());

        /// <summary>
        /// Resting first, then the closed panel, then Shrunk, so the host sees a settled window
        /// when it reacts.
        /// </summary>
        public void Fold()
        {
            Phase = IslandPhase.Resting;
            IsPanelOpen = false;
            Shrunk?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => IsVisible = true;
        public void Hide() => IsVisible = false;
        public void Close() => IsVisible = false;
        public void Activate() { }
        public void ReassertTopmost() { }
        public void HoldMeetingOpen(bool hold) { }
        public void SetState(IslandState state) => State = state;
        public void ShowPanel(IslandPanelContent content) => PanelContent = content;
        public void Morph(bool toPanel) => IsPanelOpen = toPanel;
        public void OpenForCortex() => IsPanelOpen = true;
        public void RevealIslandCall() => IsPanelOpen = true;
        public void RevealCallScreen() => IsPanelOpen = true;
        public void RevealCard(bool keepCallScreen) => IsPanelOpen = true;
        public void ShowDoneLine(IslandDoneLine line, bool fold) { }
        public void ShowTaskDone(string summary, bool succeeded) { }

        /// <summary>
        /// Runs the landing callback at once, so whatever the host does after the drop happens
        /// before this returns.
        /// </summary>
        public void DropPill(Action landed)
        {
            Dropped = true;
            landed();
        }
    }
}

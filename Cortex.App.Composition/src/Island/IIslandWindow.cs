using Cortex.App.Modes;

namespace Cortex.App.Island;

/// <summary>The island's window as its host drives it: shown and hidden, its panel opened on some content
/// and folded, reveals and lines pushed in, and the person's clicks, picks and presses raised back.</summary>
public interface IIslandWindow
{
    /// <summary>The orb was clicked; a handler clears <see cref="IslandClickedEventArgs.OpenPanel"/> to bring a
    /// call elsewhere forward instead.</summary>
    event EventHandler<IslandClickedEventArgs>? Clicked;

    /// <summary>The panel finished folding away.</summary>
    event EventHandler? Shrunk;

    /// <summary>The desktop mode tab was clicked (to turn the mode off).</summary>
    event EventHandler? ModeTabClicked;

    /// <summary>The stop-dictation control was clicked.</summary>
    event EventHandler? StopDictationClicked;

    /// <summary>A menu item was chosen.</summary>
    event Action<IslandMenuItemKind>? MenuChosen;

    /// <summary>A mode was picked from the arc.</summary>
    event Action<CortexMode>? ModeChosen;

    /// <summary>A button on the call row was pressed.</summary>
    event Action<IslandWingButton>? WingPressed;

    /// <summary>Asked each time the menu opens, for what it lists.</summary>
    Func<IslandMenuState?>? MenuState { get; set; }

    bool IsVisible { get; }

    /// <summary>Whether the panel is open or opening.</summary>
    bool IsPanelOpen { get; }

    IslandPhase Phase { get; }

    IslandPanelContent PanelContent { get; }

    /// <summary>Whether the call shows full size in the panel.</summary>
    bool IsFullCall { get; }

    /// <summary>Whether the pill is out and has to land before a call starts in it.</summary>
    bool PillOut { get; }

    /// <summary>Whether a call picked from the arc a moment ago asks for the panel.</summary>
    bool PickedCallOpens { get; }

    void Show();

    void Hide();

    void Close();

    /// <summary>Gives the open panel the keyboard.</summary>
    void Activate();

    /// <summary>Puts the island above every other window again.</summary>
    void ReassertTopmost();

    /// <summary>Holds the meeting's panel open, so nothing but its own controls folds it.</summary>
    void HoldMeetingOpen(bool hold);

    /// <summary>Draws <paramref name="state"/>.</summary>
    void SetState(IslandState state);

    /// <summary>Sets what the panel holds.</summary>
    void ShowPanel(IslandPanelContent content);

    /// <summary>Opens the panel (true) or folds it (false).</summary>
    void Morph(bool toPanel);

    /// <summary>Opens the panel without taking the keyboard, for something the assistant opened.</summary>
    void OpenForCortex();

    /// <summary>Opens the panel on the island's call.</summary>
    void RevealIslandCall();

    /// <summary>Opens the panel on the call screen.</summary>
    void RevealCallScreen();

    /// <summary>Opens the panel on the card that arrived, the call screen kept above it when asked.</summary>
    void RevealCard(bool keepCallScreen);

    /// <summary>Shows a done line, folding the panel for it when asked.</summary>
    void ShowDoneLine(IslandDoneLine line, bool fold);

    /// <summary>Shows a finished task's line.</summary>
    void ShowTaskDone(string summary, bool succeeded);

    /// <summary>Lets the pill drop in, calling <paramref name="landed"/> once it has.</summary>
    void DropPill(Action landed);
}

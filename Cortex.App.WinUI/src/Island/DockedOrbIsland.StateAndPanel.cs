using Cortex.App.Composition;
using Cortex.App.Shared;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  /// <summary>
  /// Puts the orb above every other window (<see cref="IIslandWindow.ReassertTopmost"/> has the detail).
  /// </summary>
  public void ReassertTopmost() => _orb.RaiseTopmost();

  /// <summary>Holds the meeting's card open, so nothing but its own controls folds it
  /// (<see cref="IIslandWindow.HoldMeetingOpen"/> has the detail).</summary>
  public void HoldMeetingOpen(bool hold)
  {
    _meetingHeld = hold;
    _card.HoldsMeeting = hold;
  }

  /// <summary>
  /// True only with the hold set and the meeting card itself up.
  /// </summary>
  bool HeldOpen => _meetingHeld && CardUp && _content == IslandPanelContent.Meeting;

  public void SetState(IslandState state)
  {
    var previous = _state;
    _state = state;
    // Amplitude, level, activity and speaking are ignored here, so only other changes reach the
    // card and pill. ApplyLook runs every time.
    bool visibleChanged = previous with
    {
      Amplitude = state.Amplitude,
      OrbLevel = state.OrbLevel,
      Activity = state.Activity,
      AgentSpeaking = state.AgentSpeaking,
    } != state;
    if (visibleChanged)
    {
      _card.SetState(state);
      _pill.SetState(state);
    }
    ApplyLook();
    FollowStateForKeyboard(previous, state);
    if (previous.InCall && !state.InCall)
      _switchReturn.CallEnded(false);
  }

  /// <summary>
  /// Sets what the card shows. An open card switches at once; otherwise the next open shows it.
  /// The Modes picker is the arc's, never the card's.
  /// </summary>
  public void ShowPanel(IslandPanelContent content)
  {
    UiFailureReport.Note($"docked orb show_panel content={content} phase={_phase}");
    _content = content;
    if (content == IslandPanelContent.Meeting)
      _wantsFullCall = false;   /* the transcript is not the conversation room */
    if (content == IslandPanelContent.Modes)
      return;                  /* the picker is the arc's, not the card's */
    if (!CardUp)
      return;
    /* One-shot: the full call screen is wanted for this showing only. */
    _card.Show(content, full: content == IslandPanelContent.Call && (_wantsFullCall || _card.IsFullCall));
    _wantsFullCall = false;
  }

  /// <summary>
  /// False while the arc is out, even though the phase reads Open.
  /// </summary>
  bool CardUp => IsPanelOpen && !_arc.IsOpen;
  bool ReduceMotion => _orb.ReduceMotion;
  void Open()
  {
    if (_content == IslandPanelContent.Modes)
    {
      if (!CardUp)
        OpenArc();
      return;
    }

    // An open asked for while the arc is out or still folding waits for the fold.
    if (_arc.IsOpen || _arcFolding)
    {
      /* The call item while the arc is still out: the arc folds first, the card opens after. */
      _cardAfterArc = true;
      FoldArc();
      return;
    }

    OpenCard();
  }

  void Fold()
  {
    // A fold cancels a card queued behind the arc.
    _cardAfterArc = false;
    if (_arc.IsOpen)
      FoldArc();
    else if (CardUp)
      FoldCard();
  }

  /// <summary>
  /// Takes the keyboard for the open card: a meeting's own field when it takes it, the focus
  /// sink otherwise.
  /// </summary>
  void TakeKeyboardForCard()
  {
    if (!TakeKeyboard())
      return;

    // Deferred past the activation. A meeting view that declines the keys leaves them on the sink.
    _queue.TryEnqueue(() =>
    {
      if (_content != IslandPanelContent.Meeting || !_card.MeetingView.TakeKeyboard()) _sink.Focus(FocusState.Programmatic);
    });
  }
}

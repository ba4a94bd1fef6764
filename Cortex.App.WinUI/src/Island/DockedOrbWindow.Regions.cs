using Cortex.App.Shared;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    public void SetAccessibility(string name, string? value)
    {
        AutomationProperties.SetName(_hit, name);
        // The status rides the press target, which is where the press is.
        AutomationProperties.SetItemStatus(_hit, value ?? "");
    }

    /// <summary>Announces the text through the press target's automation peer.</summary>
    public void Announce(string text)
    {
        // A peer is created if the press target has none yet.
        AutomationPeer? peer = FrameworkElementAutomationPeer.FromElement(_hit)
            ?? FrameworkElementAutomationPeer.CreatePeerForElement(_hit);
        if (peer is null)
        {
            return;
        }
        // ImportantMostRecent lets a new announcement replace any still pending.
        peer.RaiseNotificationEvent(AutomationNotificationKind.ActionCompleted,
            AutomationNotificationProcessing.ImportantMostRecent, text, "cortex-orb");
    }

    /// <summary>
    /// Whether a press on the orb counts while a card is out.
    /// </summary>
    public void SetCardArmed(bool armed)
    {
        if (armed == _cardArmed)
        {
            return;
        }
        _cardArmed = armed;
        ApplyRegion();
    }

    /// <summary>What of the drawing around the orb takes presses, what is only drawn, and what is
    /// drawn on the orb; all of it is cut into the window's region.</summary>
    public void SetInteractive(IReadOnlyList<IslandRect> takesPresses,
        IReadOnlyList<IslandRect>? drawnOnly = null, IReadOnlyList<IslandRect>? onOrb = null)
    {
        _interactive = takesPresses;
        _drawnOnly = drawnOnly ?? [];
        _onOrb = onOrb ?? [];
        ApplyRegion();
    }

    /// <summary>
    /// Opens a card beside the orb: the orb moves aside, and the card's panel is laid out from
    /// where the orb will rest. <paramref name="enclosure"/> is how much of the card's side the
    /// bubble already covers.
    /// </summary>
    public DockedOrbCardOpening OpenCard(IslandSize size, double enclosure = 0)
    {
        _cardSize = size;
        _cardEnclosure = enclosure;
        // On the first open, a press counts only if the pointer is already over the orb. A reopen
        // keeps the current arming.
        if (!_cardPinned)
        {
            _cardArmed = _pointerOver;
        }
        _cardPinned = true;
        _place = DockedOrbPlace.Card;
        // Retarget moves the rest centre for the Card place, and the layout below is taken from
        // that centre.
        Retarget();

        DockedOrbLayout layout = new(_restCenter, OrbSize, size, _room, _tuning, _taskbar, enclosure);
        _cardOpening = layout.Panel;
        // The card's face waits for the rest of the orb's flight. A flight ending at 0.3 s, with
        // 0.1 s played, gives a 0.2 s delay.
        double faceDelay = _track is { } crossing
            ? Math.Max(0, crossing.FlightEnds - (Now - _trackStart))
            : 0;
        ApplyRegion();
        if (!ReduceMotion)
        {
            Catch(CatchOutX, CatchOutY, delay: faceDelay, layout.Faces);
        }
        bool quiet = ReduceMotion;
        return new DockedOrbCardOpening(
            layout.Panel,
            layout.Foot,
            layout.Faces,
            layout.Drop,
            FaceDelay: faceDelay,
            ExpandSeconds: quiet ? 0.2 : 0.45,
            DropSeconds: quiet ? 0.2 : 0.32,
            quiet);
    }

    /// <summary>
    /// The card is in its place. The content goes above the orb when the card overlaps the orb
    /// and the bubble does not enclose it.
    /// </summary>
    public void CardPlaced(IslandRect card, IslandSize size, double enclosure = 0)
    {
        if (!_cardPinned)
        {
            return;
        }
        _cardSize = size;
        _cardEnclosure = enclosure;
        _cardOpening = null;
        // The same 6 DIPs of give as the press area.
        double englobe = OrbSize / 2 + 6;
        IslandRect orb = new(_restCenter.X - englobe, _restCenter.Y - englobe, 2 * englobe, 2 * englobe);
        // The content goes above the orb only when the card overlaps the orb and is not enclosed.
        Canvas.SetZIndex(_content, enclosure <= 0 && DockedOrbRects.Intersects(card, orb) ? 1 : 0);
        ApplyRegion();
    }

    /// <summary>Puts the card away; the orb bounces on the face it sat against and goes home once
    /// nothing else holds it.</summary>
    public void CloseCard()
    {
        if (!_cardPinned)
        {
            return;
        }
        // The face is found from the card as it stood, before its size is cleared below.
        DockedOrbFacing landing = new DockedOrbLayout(_restCenter, OrbSize, _cardSize, _room, _tuning,
            _taskbar, _cardEnclosure).Faces;
        if (!ReduceMotion)
        {
            Catch(CatchBackX, CatchBackY, CatchOnFall, landing);
        }
        Canvas.SetZIndex(_content, 0);
        _cardOpening = null;
        _cardSize = default;
        _cardEnclosure = 0;
        _cardArmed = true;
        _cardPinned = false;
        // The orb goes home only if the arc does not still pin it.
        Unpin();
    }

    /// <summary>
    /// The arc opens over <paramref name="extent"/>. The orb moves aside and stays there until the
    /// arc has folded.
    /// </summary>
    public void ShowArc(IslandRect extent)
    {
        _arcOpen = true;
        _arcPinned = true;
        _arcExtent = extent;
        // While the arc is open, hovering never arms the orb.
        _orb.IsArmed = false;
        if (_place != DockedOrbPlace.Card)
        {
            _place = DockedOrbPlace.Card;
            Retarget(); // Leaving the resting spot starts the ride.
        }
        ApplyRegion();
    }

    /// <summary>
    /// The arc is folding. Its extent stays in the region for the fold's length; the orb stays
    /// aside until <see cref="ArcFolded"/>.
    /// </summary>
    public void HideArc(double foldSeconds)
    {
        if (_arcExtent is { } extent)
        {
            // The folding arc stays in the region for the fold, so the arc remains pressable and
            // visible as it folds.
            Hold(extent, foldSeconds);
        }
        _arcOpen = false;
        _arcExtent = null;
        ApplyRegion();
    }

    /// <summary>
    /// The fold has finished, so nothing of the arc holds the place down any more.
    /// </summary>
    public void ArcFolded()
    {
        // Only a fold that follows HideArc unpins. A call while open, or a second call, does
        // nothing.
        if (_arcOpen || !_arcPinned)
        {
            return;
        }
        _arcPinned = false;
        Unpin();
    }

    public IslandPoint ToScreenPhysical(IslandPoint windowDips)
    {
        if (_display is not { } display)
        {
            // Without a display, the point is returned unchanged.
            return windowDips;
        }
        return new IslandPoint(
            (_host.X + windowDips.X) * display.Scale,
            (_host.Y + windowDips.Y) * display.Scale);
    }

    /// <summary>A point on the orb's display in the display's DIPs, as a point of the window.</summary>
    public IslandPoint FromDisplayDips(IslandPoint dips) => new(dips.X - _host.X, dips.Y - _host.Y);
}

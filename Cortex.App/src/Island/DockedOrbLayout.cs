/*
 * Places a square orb centred on a point and a panel beside it within bounds. The constructor
 * picks the side away from the taskbar, flips only when the opposite side alone has room, and
 * hands the panel to DockedOrbFit.Keep. Foot, Drop and Beside all derive from the stored orb and
 * panel.
 */
using System;

namespace Cortex.App.Island;

/// <summary>Places the docked orb and its panel, facing away from the taskbar and kept on screen.</summary>
public readonly record struct DockedOrbLayout
{
    private readonly IslandRect bounds;
    private readonly DockedOrbTuning tuning;
    /// <summary>
    /// When positive and facing up, the panel's bottom sits enclosure/2 below the orb centre, so
    /// the panel overlaps the orb.
    /// </summary>
    private readonly double enclosure;
    private readonly IslandRect orb;
    private readonly IslandRect panel;
    private readonly DockedOrbFacing faces;

    /// <summary>Lays out the orb around its centre and the panel on the side with room.</summary>
    public DockedOrbLayout(IslandPoint center, double orbSize, IslandSize panelSize, IslandRect bounds, DockedOrbTuning tuning, TaskbarEdge taskbar, double enclosure = 0)
    {
        // This is a placeholder so every field is set before instance members run; it is replaced
        // once the side is chosen.
        faces = DockedOrbFacing.Up;
        IslandRect orbRect = new IslandRect(center.X - orbSize / 2, center.Y - orbSize / 2,
            orbSize, orbSize);
        this.orb = orbRect;
        this.bounds = bounds; this.tuning = tuning; this.enclosure = enclosure;
        DockedOrbFacing away = DockedOrbTaskbar.Away(taskbar);
        // With the taskbar at the bottom, Up is preferred; if an Up panel crosses the top inset
        // but a Down one fits, it flips. When neither fits, the away side is kept.
        bool flip = !HasRoom(away, Toward(away, panelSize)) && HasRoom(DockedOrbTaskbar.Opposite(away), Toward(DockedOrbTaskbar.Opposite(away), panelSize));
        faces = flip ? DockedOrbTaskbar.Opposite(away) : away;
        // An enclosing panel may reach EdgeInset below bounds.
        IslandRect room = !Encloses ? bounds
            : bounds with { Height = bounds.Height + tuning.EdgeInset };
        panel = DockedOrbFit.Keep(Toward(Faces, panelSize), room, tuning.EdgeInset);
    }

    /// <summary>Gets Encloses.</summary>
    public bool Encloses => enclosure > 0 && Faces == DockedOrbFacing.Up;

    /// <summary>Gets Orb.</summary>
    public IslandRect Orb => orb;
    /// <summary>Gets Panel.</summary>
    public IslandRect Panel => panel;
    /// <summary>Gets Faces.</summary>
    public DockedOrbFacing Faces => faces;

    /// <summary>Gets Foot.</summary>
    public IslandPoint Foot => Faces switch
    {
        DockedOrbFacing.Down => new IslandPoint(AlongX, Panel.MinY),
        DockedOrbFacing.Left => new IslandPoint(Panel.MaxX, AlongY),
        DockedOrbFacing.Right => new IslandPoint(Panel.MinX, AlongY),
        _ => new IslandPoint(AlongX, Encloses ? Orb.MidY : Panel.MaxY),
    };

    /// <summary>Gets Drop.</summary>
    public IslandVector Drop => new(Orb.MidX - Foot.X, Orb.MidY - Foot.Y);

    /// <summary>A rect of the given size beside the orb, on the right unless only the left fits.</summary>
    public IslandRect Beside(IslandSize size)
    {
        double y = Orb.MidY - size.Height / 2;
        IslandRect right = new IslandRect(Orb.MaxX + tuning.Gap, y, size.Width, size.Height);
        IslandRect left = new IslandRect(Orb.MinX - tuning.Gap - size.Width, y, size.Width, size.Height);
        // Left is used only when right doesn't fit and left does; if neither fits, right goes to
        // Keep.
        return DockedOrbFit.Keep(Fits(right) || !Fits(left) ? right : left, bounds, tuning.EdgeInset);
    }

    /// <summary>
    /// The orb centre X is clamped into the panel's span: orb MidX 50 with a panel from 100 to 300
    /// gives 100.
    /// </summary>
    private double AlongX => Math.Min(Math.Max(Orb.MidX, Panel.MinX), Panel.MaxX);
    private double AlongY => Math.Min(Math.Max(Orb.MidY, Panel.MinY), Panel.MaxY);

    /// <summary>
    /// For Up with orb top 400, Gap 8 and height 200, the panel runs from y 192 to 392; with
    /// enclosure 80 and orb centre 500 it runs from 340 to 540.
    /// </summary>
    private IslandRect Toward(DockedOrbFacing facing, IslandSize size) => facing switch
    {
        DockedOrbFacing.Down => new IslandRect(Orb.MidX - size.Width / 2, Orb.MaxY + tuning.Gap,
            size.Width, size.Height),
        DockedOrbFacing.Left => new IslandRect(Orb.MinX - tuning.Gap - size.Width, Orb.MidY - size.Height / 2,
            size.Width, size.Height),
        DockedOrbFacing.Right => new IslandRect(Orb.MaxX + tuning.Gap, Orb.MidY - size.Height / 2,
            size.Width, size.Height),
        _ => new IslandRect(Orb.MidX - size.Width / 2,
            enclosure > 0 ? Orb.MidY + enclosure / 2 - size.Height : Orb.MinY - tuning.Gap - size.Height,
            size.Width, size.Height),
    };

    /// <summary>
    /// Only the edge on the facing side is checked against the inset bounds.
    /// </summary>
    private bool HasRoom(DockedOrbFacing facing, IslandRect placed) => facing switch
    {
        DockedOrbFacing.Down => placed.MaxY <= bounds.MaxY - tuning.EdgeInset,
        DockedOrbFacing.Left => placed.MinX >= bounds.MinX + tuning.EdgeInset,
        DockedOrbFacing.Right => placed.MaxX <= bounds.MaxX - tuning.EdgeInset,
        _ => placed.MinY >= bounds.MinY + tuning.EdgeInset,
    };

    /// <summary>
    /// This checks width only; Beside centres vertically on the orb.
    /// </summary>
    private bool Fits(IslandRect rect) =>
        rect.MinX >= bounds.MinX + tuning.EdgeInset && rect.MaxX <= bounds.MaxX - tuning.EdgeInset;
}

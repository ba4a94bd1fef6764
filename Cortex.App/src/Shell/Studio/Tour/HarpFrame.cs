using System.Numerics;

namespace Cortex.App.Shell.Studio.Tour;

/// <summary>
/// One drawing of the harp tour: a place for the camera and one for every sprite.
/// </summary>
/// <remarks>
/// <para>
/// Plain data rather than Avalonia types, so the asset can be proven without an app.
/// The harp's page is one aspect-fit layout under one camera, and every sprite holds
/// between them; this is the frame actually drawn, not a claim about one.
/// </para>
/// <para>
/// What is held is what is narrow in the tour. The follower and its trace are one
/// sprite sharing one transform, because the shipped one separates them only to
/// radius-blur and tint the trace, and that stays outside what the recorded assets
/// may be handed.
/// </para>
/// </remarks>
public sealed record HarpFrame(
    Matrix3x2 Camera,
    Matrix3x2 D,
    double DFill,
    double DLine,
    IReadOnlyList<IReadOnlyList<Vector2>> DTrace,
    IReadOnlyList<HarpLine> Strings,
    IReadOnlyList<HarpLetter> Letters);

/// <summary>One of the harp's three strings at one instant: its traced outline, its tint and its width.</summary>
public sealed record HarpLine(
    IReadOnlyList<Vector2> Points,
    double Opacity,
    double Width);

/// <summary>One of the word's six letters at one instant: where its silhouette goes, and how far it has come in.</summary>
/// <remarks>
/// A letter is positioned rather than recoloured, which is the same property the rings
/// hold (see <see cref="SigilFrame"/>): the in-island renderer may tint the drawn
/// frames, and a letter that turned its colour to show it settling would turn its tint
/// instead.
/// </remarks>
public sealed record HarpLetter(
    int Index,
    Matrix3x2 Place,
    double Opacity);

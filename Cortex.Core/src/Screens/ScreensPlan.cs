namespace Cortex.Core.Screens;

/// <summary>What a manifest asks of one platform: the shots, and the entries it could not take.</summary>
public sealed record ScreensPlan(IReadOnlyList<ScreenShot> Shots, IReadOnlyList<ScreenResult> Problems);

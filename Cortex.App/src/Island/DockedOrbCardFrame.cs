namespace Cortex.App.Island;

/// <summary>One sample of the card's flight.</summary>
public readonly record struct DockedOrbCardFrame(double Time, DockedOrbTossPose Pose);

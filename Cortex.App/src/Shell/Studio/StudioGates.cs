using Cortex.App.Pages.Personalize.Tree;

namespace Cortex.App.Shell.Studio;

/// <summary>What the product ships, as the Studio rail reads it to decide which pages to show.</summary>
public sealed record StudioGates(bool Island, bool CortexComputer, PersonalizeTreeGates Tree);

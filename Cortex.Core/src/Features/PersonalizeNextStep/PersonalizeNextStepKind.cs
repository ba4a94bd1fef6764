namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>Whether a next step is known yet.</summary>
public enum PersonalizeNextStepKind
{
    /// <summary>What setup is left is still loading.</summary>
    Checking,
    Step,
    /// <summary>Nothing left to suggest.</summary>
    None,
    /// <summary>A load failed, so what is left isn't known.</summary>
    Undetermined,
}

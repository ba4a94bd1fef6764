namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>Where the user's setup stands.</summary>
public sealed record PersonalizeSetup(PersonalizeNextStepState NextStep);

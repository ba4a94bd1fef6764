namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>The next step's kind and, for <see cref="PersonalizeNextStepKind.Step"/>, the step.</summary>
public sealed record PersonalizeNextStepState(PersonalizeNextStepKind Kind, PersonalizeStep? Step = null);

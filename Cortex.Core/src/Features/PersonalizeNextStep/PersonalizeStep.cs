namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>A setup step Personalize suggests, in the order it suggests them.</summary>
public enum PersonalizeStep
{
    Name,
    Connect,
    Tools,
}

namespace Cortex.Core.Features.Interview;

/// <summary>One stored interview answer: the field, its question, its group, its value and its rules.</summary>
public sealed record PreferenceItem(
    string FieldName,
    string PromptText,
    PreferenceCategory Category,
    AnyJson? CurrentValue,
    PreferenceValidation ValidationJson);

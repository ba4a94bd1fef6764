namespace Cortex.Core.Features.Interview;

/// <summary>
/// A stored answer's <c>validation_json</c>: its JSON type, the allowed values, and for a list
/// the item schema and how many may be chosen. The control shown follows from it.
/// </summary>
public sealed record PreferenceValidation(
    string? Type = null,
    IReadOnlyList<string>? Enum = null,
    PreferenceValidation? Items = null,
    int? MaxItems = null)
{
    public bool IsInteger => Type == "integer";

    public bool IsArray => Type == "array";

    /// <summary>"toggle", "multi-choice", "choice" or "text".</summary>
    public string ControlKind =>
        Type == "boolean" ? "toggle"
        : IsArray && Items?.Enum is not null ? "multi-choice"
        : Enum is not null ? "choice"
        : "text";
}

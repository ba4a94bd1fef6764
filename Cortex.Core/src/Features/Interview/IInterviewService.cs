namespace Cortex.Core.Features.Interview;

/// <summary>The assistant's interview: the stored answers and editing one of them.</summary>
public interface IInterviewService
{
    Task<IReadOnlyList<PreferenceItem>> LoadPreferencesAsync();

    /// <summary>Saves an answer the user edited; throws when the server refuses it.</summary>
    Task RecordEditorAnswerAsync(string fieldName, AnyJson value);
}

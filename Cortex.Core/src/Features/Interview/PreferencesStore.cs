namespace Cortex.Core.Features.Interview;

/// <summary>
/// The stored interview answers shown on About you, grouped by category, with a save state per
/// field. Changed fires after loads and around each save.
/// </summary>
public sealed class PreferencesStore
{
    public const string LoadFailed = "Couldn't load your answers.";

    private readonly IInterviewService interview;
    private readonly Dictionary<string, PreferenceSaveState> saves = new(StringComparer.Ordinal);
    private IReadOnlyList<PreferenceItem> preferences = [];

    public PreferencesStore(IInterviewService interview) => this.interview = interview;

    public event Action? Changed;

    public IReadOnlyList<PreferenceItem> Preferences => preferences;

    /// <summary>Non-empty categories in category order, items in server order.</summary>
    public IReadOnlyList<(PreferenceCategory Category, IReadOnlyList<PreferenceItem> Items)> Sections =>
        preferences.GroupBy(item => item.Category)
            .OrderBy(group => group.Key)
            .Select(group => (group.Key, (IReadOnlyList<PreferenceItem>)group.ToList()))
            .ToList();

    public bool IsLoading { get; private set; }

    public string? ErrorMessage { get; private set; }

    public PreferenceSaveState SaveState(string fieldName) =>
        saves.GetValueOrDefault(fieldName, PreferenceSaveState.Idle);

    public async Task LoadAsync()
    {
        IsLoading = true;
        Changed?.Invoke();
        try
        {
            preferences = await interview.LoadPreferencesAsync().ConfigureAwait(false);
            ErrorMessage = null;
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            ErrorMessage = LoadFailed;
        }
        IsLoading = false;
        Changed?.Invoke();
    }

    /// <summary>Saves one field; the item takes the new value only once the server has it.</summary>
    public async Task SaveAsync(string fieldName, AnyJson value)
    {
        saves[fieldName] = PreferenceSaveState.Saving;
        Changed?.Invoke();
        try
        {
            await interview.RecordEditorAnswerAsync(fieldName, value).ConfigureAwait(false);
            preferences = preferences
                .Select(item => item.FieldName == fieldName ? item with { CurrentValue = value } : item)
                .ToList();
            saves[fieldName] = PreferenceSaveState.Saved;
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            saves[fieldName] = PreferenceSaveState.Failed;
        }
        Changed?.Invoke();
    }

    /// <summary>Forgets every answer and save state, as after signing out.</summary>
    public void ClearForLogout()
    {
        preferences = [];
        saves.Clear();
        ErrorMessage = null;
        Changed?.Invoke();
    }
}

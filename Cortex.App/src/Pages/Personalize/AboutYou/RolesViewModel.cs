/*
 * Loads the assistant's persona_roles question through IInterviewService, turns its allowed values
 * into selectable options and saves the selection back as a string array. LoadAsync numbers each
 * call so only the latest one writes state. SaveAsync records the answer, then starts a profile
 * reload and raises Saved. Fields are assigned directly, so RaiseState re-raises every derived
 * property after each change.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Features.Interview;
using Cortex.Core.Features.Profile;

namespace Cortex.App.Pages.Personalize.AboutYou;

/// <summary>The editable assistant <c>persona_roles</c> answer behind About you.</summary>
public sealed class RolesViewModel : ObservableObject
{
    public const string Key = "roles";
    public const string FieldName = "persona_roles";

    private readonly IInterviewService interview;
    private readonly ProfileStore profile;

    private PreferenceItem? question;
    /// <summary>
    /// Incremented by each LoadAsync. If load 1 is still awaiting when load 2 starts, load 1 sees 1
    /// != 2 and leaves every field, including isLoading, to load 2.
    /// </summary>
    private int loads;
    private bool isLoading;
    private bool isSaving;
    private string? loadError;
    private string? saveError;

    public RolesViewModel(IInterviewService interview, ProfileStore profile)
    {
        this.interview = interview;
        this.profile = profile;
        SaveCommand = new RelayCommand(() => _ = SaveAsync(), () => question != null && !isSaving);
        RetryCommand = new RelayCommand(Load);
    }

    public ObservableCollection<RoleOptionViewModel> Options { get; } = [];
    public RelayCommand SaveCommand { get; }
    public ICommand RetryCommand { get; }

    public event Action? Saved;

    public string Title => "Your roles";
    public string? Prompt => question?.PromptText;
    public bool HasQuestion => question != null;
    public bool IsLoading => isLoading;
    public string LoadErrorTitle => "Couldn't load roles";
    public string? LoadError => loadError;
    public bool HasLoadError => loadError != null;
    public string? SaveError => saveError;
    public bool HasSaveError => saveError != null;
    public bool IsSaving => isSaving;
    public string SaveLabel => isSaving ? "Saving…" : "Save";

    public void Load() => _ = LoadAsync();

    public async Task LoadAsync()
    {
        var load = ++loads;
        // Clearing the question first keeps SaveCommand disabled while the load runs.
        question = null;
        Options.Clear();
        isLoading = true;
        loadError = null;
        saveError = null;
        RaiseState();

        try
        {
            var preferences = await interview.LoadPreferencesAsync();
            if (load != loads)
                return;

            question = preferences.FirstOrDefault(item => item.FieldName == FieldName);
            if (question == null)
            {
                loadError = "Persona Question hasn't been seeded yet — try again in a moment.";
                return;
            }

            Fill(question);
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            if (load == loads)
                loadError = InterviewService.Describe(error);
        }
        finally
        {
            if (load == loads)
            {
                isLoading = false;
                RaiseState();
            }
        }
    }

    private async Task SaveAsync()
    {
        // The isSaving check stops a second save from starting while one is still running.
        if (question == null || isSaving)
            return;

        var selected = Options.Where(option => option.IsSelected).Select(option => option.Value).ToList();
        // An empty selection gets a message and the service is not called.
        if (selected.Count == 0)
        {
            saveError = "Please choose a value first.";
            RaiseState();
            return;
        }

        isSaving = true;
        saveError = null;
        RaiseState();
        try
        {
            await interview.RecordEditorAnswerAsync(FieldName, AnyJson.Of(selected));
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            saveError = InterviewService.Describe(error);
            // Returning here still runs finally, but it skips the profile reload and the Saved
            // event.
            return;
        }
        finally
        {
            isSaving = false;
            RaiseState();
        }

        _ = profile.LoadAsync();
        Saved?.Invoke();
    }

    /// <summary>
    /// The current answer can be a string array or a single string, and any other value selects
    /// nothing. Choices come from the array item enum, falling back to the top-level enum, and the
    /// first option added is marked IsFirst.
    /// </summary>
    private void Fill(PreferenceItem item)
    {
        IReadOnlyList<string> values = item.CurrentValue switch
        {
            AnyJson.StringArray array => array.Values,
            AnyJson.String text => [text.Value],
            _ => [],
        };
        var choices = item.ValidationJson.Items?.Enum ?? item.ValidationJson.Enum ?? [];
        foreach (var choice in choices)
            Options.Add(new RoleOptionViewModel(choice, Options.Count == 0, Toggle) { IsSelected = values.Contains(choice) });
    }

    /// <summary>
    /// Deselecting always works. Selecting works when there is no MaxItems or fewer than max
    /// options are selected, so with max 2 and two already chosen a third tap does nothing. Any
    /// save error is cleared on each toggle.
    /// </summary>
    private void Toggle(RoleOptionViewModel option)
    {
        if (option.IsSelected)
            option.IsSelected = false;
        else if (question?.ValidationJson.MaxItems is not { } max || Options.Count(o => o.IsSelected) < max)
            option.IsSelected = true;

        if (saveError != null)
        {
            saveError = null;
            RaiseState();
        }
    }

    private void RaiseState()
    {
        Raise(nameof(Prompt));
        Raise(nameof(HasQuestion));
        Raise(nameof(IsLoading));
        Raise(nameof(LoadError));
        Raise(nameof(HasLoadError));
        Raise(nameof(SaveError));
        Raise(nameof(HasSaveError));
        Raise(nameof(IsSaving));
        Raise(nameof(SaveLabel));
        SaveCommand.RaiseCanExecuteChanged();
    }
}

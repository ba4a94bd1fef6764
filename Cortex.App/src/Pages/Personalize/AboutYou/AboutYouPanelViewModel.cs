/*
 * Builds the view models behind a personal-details panel: shared copy and formatting helpers,
 * editable preference rows and their option tiles, grouped sections, and fact rows with a forget
 * action. Each preference row wraps a PreferenceItem and a PreferencesStore. Toggles, option picks
 * and text commits each turn the input into AnyJson and pass it to store.SaveAsync, and the row's
 * save indicators read store.SaveState by field name. Newer items arrive through the row's
 * Refresh, which sets toggle and selection fields directly so that no save is triggered. Search
 * sets each row's IsVisible from Matches, and sections are then told to Refilter, because their
 * visibility is derived from their rows.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Features.Interview;
using Cortex.Core.Features.ProfileGraph;

namespace Cortex.App.Pages.Personalize.AboutYou;

/// <summary>Copy for the About You panel, named once.</summary>
public static class AboutYouText
{
    public const string Title = "Personal";
    public const string SearchPrompt = "Search your details";
    public const string NothingHere = "Nothing here yet";
    public const string NoMatches = "No matches";

    public const string PersonalSection = "personal";

    public const string NameLabel = "Name";
    public const string AddName = "add name";
    public const string PhoneLabel = "Phone";
    public const string AddPhone = "add phone";
    public const string RolesLabel = "Your roles";
    public const string AddRoles = "add roles";
    public const string EditName = "edit name";
    public const string YourName = "your name";
    public const string Save = "save";
    public const string Saving = "saving…";
    public const string Cancel = "cancel";
    public const string NotSet = "add";
    public const string Yes = "Yes";
    public const string No = "No";

    public const string ConstellationSection = "your constellation";
    public const string ConstellationEmptyTitle = "Nothing mapped yet";
    public const string ConstellationEmptyMessage = "Connect an account and the assistant will start working out how you like things — quietly, in the background.";
    public const string ConstellationNoMatchTitle = "No stars match";
    public const string ConstellationNoMatchMessage = "Nothing in your constellation mentions that. Try a name, a place, or a single word.";
    public const string Guess = "The assistant's guess";
    public const string Confirmed = "Confirmed";
    public const string Forget = "Forget";

    public const string StartOver = "Start over";
    public const string StartOverTitle = "Start over?";
    public const string StartOverMessage = "This clears everything the assistant has learned about you and starts the interview over. This can't be undone.";
    public const string StartOverConfirm = "Reset my answers";

    public const string DeleteAccountSection = "account";
    public const string Delete = "Delete";

    public const string CancelTitle = "Cancel";
    public const string SaveTitle = "Save";
    public const string SavingTitle = "Saving…";
    public const string CouldntLoadRoles = "Couldn't load roles";
    public const string RolesNotSeeded = "Persona Question hasn't been seeded yet — try again in a moment.";

    /// <summary>A role key as shown — unknown keys are title-cased from their words.</summary>
    public static string RoleTitle(string role) => role switch
    {
        "parent" => "Parent",
        "professional" => "Professional",
        "developer" => "Developer",
        "student" => "Student",
        "creative" => "Creative",
        "business_owner" => "Business Owner",
        "athlete" => "Athlete",
        "other" => "Other",
        _ => string.Join(' ', role.Split('_', StringSplitOptions.RemoveEmptyEntries)
            .Select(word => char.ToUpperInvariant(word[0]) + word[1..])),
    };

    /// <summary>
    /// Unlike RoleTitle, whose fallback title-cases underscore-separated words ("team_lead" becomes
    /// "Team Lead"), this returns null for any key outside the fixed list.
    /// </summary>
    public static string? RoleSubtitle(string role) => role switch
    {
        "parent" => "Juggling family and everything else",
        "professional" => "Working a 9-to-5 or career",
        "developer" => "Engineering or technical work",
        "student" => "In school or university",
        "creative" => "Design, writing, art, media",
        "business_owner" => "Running a business or company",
        "athlete" => "Training, fitness, and performance",
        "other" => "Something else",
        _ => null,
    };

    /// <summary>
    /// Any category not listed here falls back to the last glyph.
    /// </summary>
    public static string CategoryGlyph(PreferenceCategory category) => category switch
    {
        PreferenceCategory.Communication => "\uE77B",
        PreferenceCategory.Schedule => "\uE8BD",
        PreferenceCategory.Work => "\uED56",
        PreferenceCategory.Accessibility => "\uE709",
        PreferenceCategory.HouseholdAndSafety => "\uE708",
        _ => "\uE9E9",
    };

    /// <summary>What a value reads as in a row.</summary>
    public static string Display(AnyJson? value) => value switch
    {
        AnyJson.String text => text.Value.Trim().Length == 0 ? NotSet : text.Value,
        AnyJson.Integer integer => integer.Value.ToString(CultureInfo.InvariantCulture),
        AnyJson.Bool flag => flag.Value ? Yes : No,
        AnyJson.StringArray items when items.Values.Count > 0 => string.Join(", ", items.Values),
        _ => NotSet,
    };

    /// <summary>Comma separated in, <see cref="AnyJson.StringArray"/> out.</summary>
    public static IReadOnlyList<string> SplitList(string text) =>
        text.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
}

/// <summary>
/// One choice in a tile picker. Selection lives here, on the option, and is read by
/// single-choice and multi-choice tiles alike.
/// </summary>
public sealed class PreferenceOptionViewModel : ObservableObject
{
    private bool _isSelected;

    /// <summary>
    /// The pick action belongs to the row; the option never changes its own IsSelected, so
    /// selection changes only where IsSelected is assigned, as in the row's Refresh.
    /// </summary>
    public PreferenceOptionViewModel(string label, bool selected, Action pick)
    {
        _isSelected = selected;
        Label = label;
        PickCommand = new RelayCommand(pick);
    }

    public string Label { get; }
    public ICommand PickCommand { get; }

    /// <summary>Chosen — read on single-choice and multi-choice tiles alike.</summary>
    public bool IsSelected { get => _isSelected; set => Set(ref _isSelected, value); }
}

/// <summary>
/// One editable preference row — the control chosen by its <c>validation_json</c>
/// <c>ControlKind</c>, and a save indicator on every round-trip.
/// </summary>
public sealed class PreferenceRowViewModel : ObservableObject
{
    private readonly PreferencesStore store;
    /// <summary>
    /// Replaced on each Refresh, so getters that read it reflect the latest item from the store.
    /// </summary>
    private PreferenceItem item;
    private string _editText;
    private bool _isOn;
    /// <summary>
    /// Starts true so rows show before any search is applied.
    /// </summary>
    private bool _isVisible = true;

    /// <summary>
    /// Options come from the validation's Enum, otherwise from Items.Enum, otherwise from an empty
    /// list, so rows without choices get an empty collection.
    /// </summary>
    public PreferenceRowViewModel(PreferenceItem item, PreferencesStore store)
    {
        this.item = item;
        this.store = store;
        _editText = EditableText(item.CurrentValue);
        // Only a Bool true turns the switch on; null or any other value type reads as off.
        _isOn = item.CurrentValue is AnyJson.Bool flag && flag.Value;
        CommitCommand = new RelayCommand(Commit);

        // The options' selection is stored once, on the option, not recomputed per row.
        Options = new ObservableCollection<PreferenceOptionViewModel>(
            (item.ValidationJson.Enum ?? item.ValidationJson.Items?.Enum ?? [])
                .Select(o => new PreferenceOptionViewModel(o, IsChosen(item.CurrentValue, o), () => Pick(o))));
    }

    public string FieldName => item.FieldName;
    public string Prompt => item.PromptText;
    public string Value => AboutYouText.Display(item.CurrentValue);
    public bool HasValue => Value != AboutYouText.NotSet;

    public string Kind => item.ValidationJson.ControlKind;
    public bool IsToggle => Kind == "toggle";
    public bool IsChoice => Kind is "choice" or "multi-choice";
    public bool IsMultiChoice => Kind == "multi-choice";
    /// <summary>
    /// Any kind other than toggle, choice or multi-choice, including an unrecognised one, is
    /// treated as text.
    /// </summary>
    public bool IsText => !IsToggle && !IsChoice;

    public ObservableCollection<PreferenceOptionViewModel> Options { get; }
    public ICommand CommitCommand { get; }

    /// <summary>
    /// Read from the store by field name rather than kept on the row, so the indicators update only
    /// when the properties are raised again, as Refresh does.
    /// </summary>
    public PreferenceSaveState SaveState => store.SaveState(FieldName);
    public bool IsSaving => SaveState == PreferenceSaveState.Saving;
    public bool ShowsSaved => SaveState == PreferenceSaveState.Saved;
    public bool ShowsFailed => SaveState == PreferenceSaveState.Failed;

    /// <summary>The text being edited, saved by <see cref="CommitCommand"/>.</summary>
    public string EditText { get => _editText; set => Set(ref _editText, value); }

    /// <summary>Toggles save the instant they're flipped — there's no save button on a switch.</summary>
    public bool IsOn
    {
        get => _isOn;
        set
        {
            // Set returns false when the value is unchanged, so assigning the same state does not
            // save; non-toggle rows update the field but never save.
            if (!Set(ref _isOn, value) || !IsToggle)
            {
                return;
            }

            // The save task is not awaited; its progress shows through SaveState.
            store.SaveAsync(FieldName, AnyJson.Of(value));
        }
    }

    /// <summary>Whether the row shows under the current search.</summary>
    public bool IsVisible { get => _isVisible; set => Set(ref _isVisible, value); }

    /// <summary>
    /// An empty query matches every row, and field names are compared with underscores read as
    /// spaces, so "home_city" matches the query "city home" only in part but matches "home city"
    /// fully.
    /// </summary>
    public bool Matches(string query) =>
        query.Length == 0
        || Prompt.Contains(query, StringComparison.OrdinalIgnoreCase)
        || Value.Contains(query, StringComparison.OrdinalIgnoreCase)
        || FieldName.Replace('_', ' ').Contains(query, StringComparison.OrdinalIgnoreCase);

    public void Commit()
    {
        // Toggles and choices save on their own, so commit applies only to text rows.
        if (!IsText)
        {
            return;
        }

        var raw = EditText.Trim();
        AnyJson value;
        if (item.ValidationJson.IsInteger)
        {
            // A non-numeric entry on an integer field is saved as a string: " 42 " trims to
            // Integer 42, while "12a" stays String "12a".
            value = long.TryParse(raw, out var number) ? AnyJson.Of(number) : AnyJson.Of(raw);
        }
        else if (item.ValidationJson.IsArray)
        {
            // For example, "a, ,b" becomes ["a","b"], because blank entries are dropped and the
            // rest are trimmed.
            value = AnyJson.Of(AboutYouText.SplitList(raw));
        }
        else
        {
            value = AnyJson.Of(raw);
        }

        // Skips the round-trip when the parsed value equals the current one under AnyJson's
        // Equals.
        if (Equals(value, item.CurrentValue))
        {
            return;
        }

        store.SaveAsync(FieldName, value);
    }

    /// <summary>Refreshed from the store; the text box is left alone while a save is running.</summary>
    internal void Refresh(PreferenceItem latest)
    {
        item = latest;
        var editable = EditableText(latest.CurrentValue);
        // Overwriting during a save would replace what was typed with the value from before the
        // save.
        if (!IsSaving)
        {
            EditText = editable;
        }

        // Set on the field rather than through IsOn, so refreshing from the store does not start
        // another save.
        _isOn = latest.CurrentValue is AnyJson.Bool flag && flag.Value;
        foreach (var option in Options)
        {
            option.IsSelected = IsChosen(latest.CurrentValue, option.Label);
        }

        // Called last, so notifications go out after item, text, toggle and selections are all
        // updated.
        RaiseAll();
    }

    /// <summary>
    /// Works from the current tile selections, not the stored value. On a multi-choice row, picking
    /// a selected label removes it and picking any other label adds it, so {A,B} with B picked
    /// saves [A]. On a single-choice row, the label itself is saved, even if it is already chosen.
    /// </summary>
    private void Pick(string label)
    {
        AnyJson value;
        if (IsMultiChoice)
        {
            var selected = Options.Where(o => o.IsSelected).Select(o => o.Label).ToList();
            if (selected.Contains(label))
            {
                selected.Remove(label);
            }
            else
            {
                selected.Add(label);
            }

            value = AnyJson.Of(selected);
        }
        else
        {
            value = AnyJson.Of(label);
        }

        store.SaveAsync(FieldName, value);
    }

    /// <summary>
    /// Only String and StringArray values can select an option; any other value selects none.
    /// </summary>
    private static bool IsChosen(AnyJson? current, string option) => current switch
    {
        AnyJson.String text => text.Value == option,
        AnyJson.StringArray items => items.Values.Contains(option),
        _ => false,
    };

    /// <summary>
    /// Bool and null values give empty text.
    /// </summary>
    private static string EditableText(AnyJson? value) => value switch
    {
        AnyJson.String text => text.Value,
        AnyJson.Integer number => number.Value.ToString(CultureInfo.InvariantCulture),
        AnyJson.StringArray items => string.Join(", ", items.Values),
        _ => "",
    };
}

/// <summary>One grouped block of preference rows.</summary>
public sealed class AboutYouSectionViewModel : ObservableObject
{
    public AboutYouSectionViewModel(string title, string glyph)
    {
        Title = title;
        Glyph = glyph;
        Rows = [];
    }

    public string Title { get; }
    public string Glyph { get; }
    public ObservableCollection<PreferenceRowViewModel> Rows { get; }
    /// <summary>
    /// A section with no rows is hidden; otherwise it shows if any of its rows is visible.
    /// </summary>
    public bool IsVisible => Rows.Any(r => r.IsVisible);

    /// <summary>
    /// IsVisible is computed, so nothing announces it when a row's visibility changes; call this
    /// after setting the rows' IsVisible.
    /// </summary>
    internal void Refilter() => Raise(nameof(IsVisible));
}

/// <summary>
/// One constellation row — belief first, provenance second, managed control last.
/// </summary>
public sealed class FactRowViewModel : ObservableObject
{
    public FactRowViewModel(ProfileGraphNode node, string clusterLabel, Action<string> forget)
    {
        this.node = node;
        this.clusterLabel = clusterLabel;
        // The forget action receives the node's Id, which is read from the field when the command
        // runs.
        ForgetCommand = new RelayCommand(() => forget(this.node.Id));
    }

    private ProfileGraphNode node;
    private string clusterLabel;

    public string Id => node.Id;
    public string Label => node.Label;

    /// <summary>
    /// Blank parts are dropped. For example, cluster "Work", no source and an unconfirmed node give
    /// "Work · The assistant's guess".
    /// </summary>
    public string Provenance => string.Join(" · ",
            new[] { clusterLabel, node.Source, node.Confirmed ? AboutYouText.Confirmed : AboutYouText.Guess }
                .Where(p => !string.IsNullOrWhiteSpace(p)));

    /// <summary>
    /// Confirmed facts use the Accent tone, and guesses use AccentDim.
    /// </summary>
    public Tone DotTone => node.Confirmed ? Tone.Accent : Tone.AccentDim;
    public ICommand ForgetCommand { get; }

    /// <summary>
    /// Matching is left to the node and takes pre-split terms, whereas preference rows take a raw
    /// query string.
    /// </summary>
    public bool Matches(IReadOnlyList<string> terms) => node.Matches(terms);
}

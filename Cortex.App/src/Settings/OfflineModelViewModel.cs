/*
 * Presents one OfflineModelRow as a row with a size choice and an action button, reading every
 * value from the row. Options is rebuilt on each read, but the cached list is kept while its items
 * match element by element, so bindings only see a new list when the offers actually change.
 * Selected is found by matching the row's selected model Id. Picking a different entry and
 * pressing the action button both go through the base class's Run. Row Changed events are attached
 * and detached through the base Subscribe and Unsubscribe overrides.
 */
using System.Windows.Input;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.VoiceStyle;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Settings;

/// <summary>
/// One model's row in the Personalize section - its choice of size and its action - driven by the <see cref="OfflineModelRow"/>, never by which model it is.
/// </summary>
public sealed class OfflineModelViewModel : PersonalizeViewModel
{
    private readonly OfflineModelRow row;
    private readonly Action<LocalModelStatus> onChanged;
    private IReadOnlyList<ChoiceOption>? options;

    public OfflineModelViewModel(OfflineModelRow row, Action<Action>? marshal = null) : base(marshal)
    {
        this.row = row;
        onChanged = _ => OnStoreChanged();
        ActionCommand = new RelayCommand(() => Run(row.Act));
    }

    public ICommand ActionCommand { get; }

    public OfflineModelRow Row => row;

    public bool IsVisible => row.IsVisible;

    /// <summary>
    /// The choice shows only when the row allows it, there are at least two options and the row's
    /// selected model is among them.
    /// </summary>
    public bool ShowsChoice => row.ShowsChoice && Options.Count > 1 && Selected is not null;

    public IReadOnlyList<ChoiceOption> Options
    {
        get
        {
            var all = row.Options.Select(offer => new ChoiceOption(
                offer.Model.Id, LocalModelText.Option(offer), "\uEA80")).ToArray();
            if (options is null || !options.SequenceEqual(all)) options = all;
            return options;
        }
    }

    public ChoiceOption? Selected
    {
        get => Options.FirstOrDefault(option => option.Value == row.Selected.Model.Id);
        set
        {
            // Null, or re-picking the current model, is ignored. Otherwise the row is told the new
            // Id and every property is raised.
            if (value is null || value.Value == row.Selected.Model.Id) return;
            Run(() => row.Choose(value.Value));
            RaiseAll();
        }
    }

    public override void Refresh() => RaiseAll();

    protected override void Subscribe() => row.Changed += onChanged;
    protected override void Unsubscribe() => row.Changed -= onChanged;
}

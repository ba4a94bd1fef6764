using Cortex.App.Shared;
using Cortex.Core.Sessions.Translate;

namespace Cortex.App.ViewModels;

/// <summary>
/// The translation call's language picker: the pair being translated, the pairs used before, and
/// the two switches (early voices, the intro) the person can set from it.
/// </summary>
public sealed class TranslatePickerViewModel : ObservableObject
{
    private readonly Func<TranslateLanguagePair?> _current;
    private readonly Action<TranslateLanguagePair> _choose;
    private readonly Func<IReadOnlyList<TranslateLanguagePair>> _recent;
    private readonly Action _end;
    private readonly Func<bool> _earlyVoices;
    private readonly Func<bool> _intro;
    private readonly Action<bool> _setIntro;
    private bool _isOpen;

    public TranslatePickerViewModel(
        Func<TranslateLanguagePair?> current,
        Action<TranslateLanguagePair> choose,
        Func<IReadOnlyList<TranslateLanguagePair>> recent,
        Action end,
        Func<bool> earlyVoices,
        Func<bool> intro,
        Action<bool> setIntro)
    {
        _current = current;
        _choose = choose;
        _recent = recent;
        _end = end;
        _earlyVoices = earlyVoices;
        _intro = intro;
        _setIntro = setIntro;
        OpenCommand = new RelayCommand(() => IsOpen = true, () => Current is not null);
        EndCommand = new RelayCommand(() => { IsOpen = false; _end(); }, () => Current is not null);
    }

    /// <summary>The pair being translated; null outside a translation.</summary>
    public TranslateLanguagePair? Current => _current();

    /// <summary>Pairs used before, the current one left out.</summary>
    public IReadOnlyList<TranslateLanguagePair> Recent =>
        _recent().Where(pair => pair != Current).ToArray();

    public bool EarlyVoices => _earlyVoices();

    public bool Intro
    {
        get => _intro();
        set
        {
            if (value == _intro()) return;
            _setIntro(value);
            Raise();
        }
    }

    public bool IsOpen
    {
        get => _isOpen;
        set => Set(ref _isOpen, value);
    }

    public RelayCommand OpenCommand { get; }

    public RelayCommand EndCommand { get; }

    /// <summary>Switches the call to a pair and closes the picker.</summary>
    public void Choose(TranslateLanguagePair pair)
    {
        _choose(pair);
        IsOpen = false;
        Refresh();
    }

    /// <summary>Reads everything again after the call changed; a picker outside a translation closes.</summary>
    public void Refresh()
    {
        if (Current is null) IsOpen = false;
        Raise(nameof(Current));
        Raise(nameof(Recent));
        Raise(nameof(EarlyVoices));
        Raise(nameof(Intro));
        OpenCommand.RaiseCanExecuteChanged();
        EndCommand.RaiseCanExecuteChanged();
    }
}

using Cortex.Core.Desktop;

namespace Cortex.Core.Appearance;

/// <summary>
/// The theme the person selected, kept in the settings store, and the theme in effect: Automatic
/// follows the system's dark mode, read through <c>systemDark</c>.
/// </summary>
public sealed class AppearanceStore(IKeyValueStore? values, Func<bool>? systemDark)
{
    private const string Key = "appearance_theme";

    private AppTheme? effective;

    /// <summary>Raised when the theme in effect changes.</summary>
    public event Action? Changed;

    public AppTheme Selected =>
        Enum.TryParse<AppTheme>(values?.GetString(Key), out var theme) && Enum.IsDefined(theme) ? theme : AppTheme.Automatic;

    public AppTheme Effective => effective ??= Resolve();

    public void Select(AppTheme theme)
    {
        values?.SetString(Key, theme.ToString());
        Refresh();
    }

    /// <summary>The system's mode may have changed: re-read it.</summary>
    public void SystemChanged() => Refresh();

    private AppTheme Resolve() => Selected switch
    {
        AppTheme.Automatic => systemDark?.Invoke() == true ? AppTheme.Dark : AppTheme.Light,
        var theme => theme,
    };

    private void Refresh()
    {
        var before = Effective;
        effective = Resolve();
        if (effective != before)
        {
            Changed?.Invoke();
        }
    }
}

using Cortex.Core.Desktop;

namespace Cortex.Core.Desktop.Offline;

/// <summary>The Work Offline switch: kept in the settings store, and announced when it flips.</summary>
public sealed class WorkOfflineSetting(IKeyValueStore store)
{
    const string Key = "offline.work_offline";

    public event Action? Changed;

    public bool IsOn
    {
        get => store.GetString(Key) == "true";
        set
        {
            if (IsOn == value)
                return;
            store.SetString(Key, value ? "true" : "false");
            Changed?.Invoke();
        }
    }
}

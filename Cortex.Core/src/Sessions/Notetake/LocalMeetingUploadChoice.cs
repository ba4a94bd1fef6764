using Cortex.Core.Desktop;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// Each account's answer to whether meetings recorded offline go up to that account once back
/// online: yes, no, or not asked yet.
/// </summary>
public sealed class LocalMeetingUploadChoice
{
    private readonly IKeyValueStore store;

    public LocalMeetingUploadChoice(IKeyValueStore store)
    {
        this.store = store;
    }

    /// <summary>Raised after any account's answer is saved.</summary>
    public event Action? Changed;

    /// <summary>The saved answer for the account; null when it was never given.</summary>
    public bool? For(string account) => store.GetString(Key(account)) switch
    {
        "true" => true,
        "false" => false,
        _ => null,
    };

    public void Set(string account, bool upload)
    {
        store.SetString(Key(account), upload ? "true" : "false");
        Changed?.Invoke();
    }

    private static string Key(string account) => "offline.meeting_uploads." + account;
}

namespace Cortex.App.Call;

/// <summary>Where the call's cards send a link to be opened: the current call's own opener.</summary>
public static class CallLinks
{
    public static Action<Uri>? Opener { get; set; }

    public static void Open(Uri uri) => Opener?.Invoke(uri);
}

namespace Cortex.Core.Desktop.Offline;

/// <summary>Where a call start goes: to the call with the assistant, or to this PC's offline commands.</summary>
public enum CallStartRoute
{
    Call,
    Offline,
}

/// <summary>The rule for a call start: with work-offline on and offline commands allowed to run, it goes offline.</summary>
public static class CallStartRouting
{
    public static CallStartRoute Decide(bool workOffline, bool offlineCommandsMayRun) =>
        workOffline && offlineCommandsMayRun ? CallStartRoute.Offline : CallStartRoute.Call;
}

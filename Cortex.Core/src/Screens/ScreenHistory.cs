using Cortex.Core.Features.CallHistory;

namespace Cortex.Core.Screens;

/// <summary>
/// The fixed conversations a screens run shows in the history in place of the account's own, so
/// Home and Recent draw the same rows on every run. On when <see cref="Variable"/> is <c>1</c>.
/// </summary>
public static class ScreenHistory
{
    public const string Variable = "CORTEX_SCREENS_HISTORY";

    /// <summary>Whether the run asks for the fixed conversations.</summary>
    public static bool On(Func<string, string?> environment) => environment(Variable) == "1";

    /// <summary>The conversations, each stamped back from <paramref name="now"/>, newest first.</summary>
    public static IReadOnlyList<CallRecord> Records(DateTimeOffset now) =>
    [
        Call(1, now.AddMinutes(-25), CallRecordKind.Assistant, "Weather in Brooklyn",
            "Asked about the afternoon weather in Brooklyn.",
            ("user", "What's the weather like in Brooklyn this afternoon?"),
            ("assistant", "It's 68 and clear in Brooklyn, with a light breeze off the water.")),
        Call(2, now.AddHours(-3), CallRecordKind.Outgoing, "Table for four at Lucia's",
            "Booked a table for four at 7:30 on Friday.",
            ("assistant", "Hi, I'd like to book a table for four on Friday at 7:30."),
            ("user", "Friday at 7:30 for four, that's fine. Under what name?")),
        Call(3, now.AddDays(-1), CallRecordKind.Incoming, "Delivery window",
            "The courier moved the delivery to Thursday morning.",
            ("user", "Your parcel will come Thursday between 9 and 12."),
            ("assistant", "Thanks, Thursday morning works.")),
    ];

    private static CallRecord Call(int n, DateTimeOffset at, CallRecordKind kind, string title, string summary,
        params (string Speaker, string Text)[] lines) =>
        new(new Guid(n, 0, 0, new byte[8]), at, kind, "completed",
            [.. lines.Select(line => new CallRecordEntry(line.Speaker, line.Text))], title, summary);
}

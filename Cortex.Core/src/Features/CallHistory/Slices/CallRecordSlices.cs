namespace Cortex.Core.Features.CallHistory.Slices;

/// <summary>The short texts a list shows for a call record: its heading and its outcome line.</summary>
public static class CallRecordSlices
{
    /// <summary>How long a heading taken from the transcript may run.</summary>
    public const int HeadingLength = 60;

    extension(CallRecord call)
    {
        /// <summary>The call's title, else its first line from the user, cut to <see cref="HeadingLength"/>; "Conversation" when there is neither.</summary>
        public string Heading
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(call.Title)) return call.Title.Trim();
                var first = call.Entries.FirstOrDefault(entry => entry.Speaker == "user" && !string.IsNullOrWhiteSpace(entry.Text))?.Text.Trim();
                if (first is null) return "Conversation";
                return first.Length <= HeadingLength ? first : first[..(HeadingLength - 1)].TrimEnd() + "…";
            }
        }

        /// <summary>The call's summary, trimmed; empty when there is none.</summary>
        public string OutcomeSummary => call.Summary?.Trim() ?? "";
    }
}

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// How a meeting recorded on this PC is heard and noted: what hears each side (the microphone and
/// the PC's own sound), and how much of the meeting the notes model takes in for a given memory.
/// </summary>
/// <param name="Name">The profile's name, as log lines show it.</param>
/// <param name="TranscribeMic">What hears the microphone: "local:model" for the local model, "local:flux" for the speech server.</param>
/// <param name="TranscribeSystem">What hears the PC's own sound, named as <paramref name="TranscribeMic"/>.</param>
public sealed record LocalMeetingProfile(string Name, string TranscribeMic, string TranscribeSystem)
{
    /// <summary>The profile the app ships with: both sides heard by the local model.</summary>
    public static readonly LocalMeetingProfile Baked = new("baked", "local:model", "local:model");

    /// <summary>Roughly how many characters of transcript one context token holds.</summary>
    const int CharsPerToken = 4;

    /// <summary>The tokens kept back from the transcript for the instructions and the notes written.</summary>
    const int ReservedTokens = 2048;

    /// <summary>
    /// The notes model's context for a PC with <paramref name="ramGb"/> gigabytes of memory: 8k
    /// tokens under 12 GB, 16k under 24 GB, 32k above; the transcript gets what the instructions
    /// and the answer leave.
    /// </summary>
    public LocalMeetingBudget Budget(double ramGb)
    {
        var context = ramGb < 12 ? 8192 : ramGb < 24 ? 16384 : 32768;
        return new LocalMeetingBudget(context, (context - ReservedTokens) * CharsPerToken);
    }
}

/// <summary>What the notes model may take in: its context size, and how much transcript fits in it.</summary>
public sealed record LocalMeetingBudget(int ContextTokens, int TranscriptChars);

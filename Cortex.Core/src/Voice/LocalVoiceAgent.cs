using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Voice;

/// <summary>Calls pointed at a test voice server on this computer instead of the assistant's own.</summary>
public static class LocalVoiceAgent
{
    public const string EnabledKey = "aiTools.offlineSpeechEnabled";

    /// <summary>Whether calls are set to use the test server.</summary>
    public static bool IsOn(IUserSettings settings) => settings.Get(EnabledKey) == "true";

    /// <summary>
    /// Where a call's voice agent is: the voice runtime on this PC while the local voice agent is on,
    /// else the configured cloud address.
    /// </summary>
    public static Uri ServerFor(IUserSettings settings, Uri cloud) =>
        IsOn(settings) ? CallAIConfiguration.DefaultAgentUrl : cloud;
}

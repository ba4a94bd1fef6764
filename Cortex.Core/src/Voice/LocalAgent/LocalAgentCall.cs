using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.Core.Voice.LocalAgent;

/// <summary>What one call on the on-device agent is set up with: its prompt, voice, speaking speed and the words to listen out for.</summary>
public sealed record LocalAgentCall(string Prompt, string Voice, double TtsSpeed, SpeechKeyterms Keyterms);

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Why the cloud gave no speech server bundle, after the wire's refusal reasons.</summary>
public enum SpeechServerBundleRefusal
{
    /// <summary>"invalid": the ask was malformed.</summary>
    Invalid,
    /// <summary>"not_enabled": speech on this PC isn't enabled for the account.</summary>
    NotForYou,
    /// <summary>"no_bundle": there is no bundle for this platform.</summary>
    NoBundle,
    /// <summary>"not_issued": no download address could be issued.</summary>
    NotIssued,
    /// <summary>"unavailable": the service can't answer now.</summary>
    Unavailable,
}

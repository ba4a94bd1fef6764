namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>A file the speech server needs that isn't there.</summary>
public enum SpeechServerProblem
{
    /// <summary>No license file, picked or copied.</summary>
    NoLicense,
    /// <summary>The license file's expiry has passed.</summary>
    LicenseExpired,
    /// <summary>The models folder holds no model files.</summary>
    NotAModels,
}

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Which of the speech server's files a pick is for. The pickers name the license file the
/// binary and the models folder the model, so each has an alias of the same value.
/// </summary>
public enum SpeechServerPick
{
    /// <summary>The license file (a .dg file).</summary>
    License,
    /// <summary>The folder of model files.</summary>
    Models,
    /// <summary>Same as <see cref="License"/>.</summary>
    Binary = License,
    /// <summary>Same as <see cref="Models"/>.</summary>
    Model = Models,
}

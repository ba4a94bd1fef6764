namespace Cortex.App.Shared.Audio;

/// <summary>The words the device pickers and device notices show.</summary>
public static class AudioDeviceText
{
    /// <summary>The default's own row: it follows the platform's default, named when there is one.</summary>
    public static string DefaultNamed(string? name)
        => name is { Length: > 0 } ? $"Default ({name})" : "Default";
}

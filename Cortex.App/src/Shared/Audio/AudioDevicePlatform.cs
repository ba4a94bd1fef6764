namespace Cortex.App.Shared.Audio;

/// <summary>
/// How one desktop toolkit names and reaches the OS sound settings, so that
/// App.Shared itself carries no toolkit.
/// </summary>
/// <param name="SoundSettings">
/// What the caller's "open settings" affordance names.
/// </param>
/// <param name="OpenSoundSettings">
/// Opens the platform's own sound settings.
/// </param>
public sealed record AudioDevicePlatform(string SoundSettings, Action OpenSoundSettings);

namespace Cortex.App.Shared.Audio;

/// <summary>
/// One row offered by a device picker.
/// </summary>
/// <param name="Id">The endpoint's platform id, or <c>null</c> for the default's own row.</param>
/// <param name="Title">The name the row shows.</param>
public sealed record AudioDeviceOption(string? Id, string Title);

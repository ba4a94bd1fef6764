namespace Cortex.App.Shared.Audio;

using Cortex.Core.Audio.Devices;

/// <summary>
/// Everything a device picker needs for one flow, already flattened for
/// whatever toolkit draws it.
/// </summary>
/// <param name="Options">Rows in display order, the default's own row first.</param>
/// <param name="Selected">The row to mark as chosen.</param>
/// <param name="InUse">The endpoint audio is actually on, whatever <see cref="Selected"/> marks.</param>
public sealed record AudioDeviceMenu(
    IReadOnlyList<AudioDeviceOption> Options,
    AudioDeviceOption? Selected,
    AudioEndpoint? InUse)
{
    /// <summary>
    /// Nothing to show: the platform lists no endpoint for the flow.
    /// </summary>
    public static readonly AudioDeviceMenu Empty = new([], null, null);

    /// <summary>False when the platform lists no endpoint for the flow.</summary>
    public bool HasDevices => Options.Count > 0;

    /// <summary>
    /// Builds the menu from what the platform reported. The in-use id can name
    /// a device that has been unplugged since, so its row is marked only when
    /// it matches one; otherwise the default's row is marked and the platform's
    /// default is reported as in use.
    /// </summary>
    public static AudioDeviceMenu From(AudioEndpoints endpoints, string? inUseId)
    {
        // With no endpoints the menu is empty, even if the platform still names a default.
        if (endpoints.All.Count is 0)
            return Empty;

        // The default's row has a null Id, and its title is built even when there is no default
        // endpoint.
        var defaultRow = new AudioDeviceOption(null, AudioDeviceText.DefaultNamed(endpoints.Default?.Name));
        var options = new List<AudioDeviceOption> { defaultRow };
        options.AddRange(endpoints.All.Select(endpoint => new AudioDeviceOption(endpoint.Id, endpoint.Name)));

        // An unknown or unplugged id matches no row and falls back to the default's row. If two
        // endpoints share an id, the first wins.
        var selected = options.FirstOrDefault(option => option.Id is not null && option.Id == inUseId) ?? defaultRow;
        // Falls back to the platform default, which may itself be null.
        return new AudioDeviceMenu(options, selected, endpoints.Find(inUseId) ?? endpoints.Default);
    }
}

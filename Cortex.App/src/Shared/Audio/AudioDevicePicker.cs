namespace Cortex.App.Shared.Audio;

using Cortex.Core.Audio.Devices;

/// <summary>
/// A toolkit's device picker, without the widgets.
///
/// One flow at a time throughout: default output and default input are
/// independent choices and letting a caller read both together is what the
/// single-flow shape removes.
/// </summary>
public sealed class AudioDevicePicker
{
    private readonly AudioDeviceChoice choice;

    /// <param name="catalog">The platform's endpoint view.</param>
    /// <param name="choice">The platform's saved choice.</param>
    public AudioDevicePicker(IAudioEndpointCatalog catalog, AudioDeviceChoice choice)
    {
        Catalog = catalog;
        this.choice = choice;
    }

    /// <summary>The endpoint view <see cref="Read"/> goes through.</summary>
    public IAudioEndpointCatalog Catalog { get; }

    /// <summary>The saved choice for a flow changed.</summary>
    public event Action<AudioFlow>? Picked
    {
        // Handlers are added to the saved choice itself, so they stay attached as long as it is.
        add => choice.Changed += value;
        remove => choice.Changed -= value;
    }

    /// <summary>
    /// Asked with a flow and an id whether that id was refused. When it
    /// answers true, <see cref="Read"/> marks no device of its own as in use,
    /// and <see cref="Pick"/> of the already saved id raises
    /// <see cref="RetryRequested"/> instead of skipping it.
    /// </summary>
    public Func<AudioFlow, string, bool>? Refused { get; init; }

    /// <summary>
    /// Announces that what is in use may have changed without <see cref="Pick"/>
    /// running.
    /// </summary>
    public event Action? InUseChanged;

    /// <summary>
    /// Forwards an in-use change that did not come through <see cref="Pick"/>, same as a catalog change does.
    /// </summary>
    public void NotifyInUseChanged() => InUseChanged?.Invoke();

    /// <summary>The platform's menu for one flow's picker.</summary>
    /// <param name="flow">Which of the platform's two picker menus to read.</param>
    /// <returns>The rows and which one is in use right now.</returns>
    public AudioDeviceMenu Read(AudioFlow flow)
    {
        var endpoints = Catalog.List(flow);
        var inUse = choice.InUse(flow, endpoints);

        // A refused id is not marked as in use; the menu falls back to the
        // default's row.
        if (inUse is not null && (Refused?.Invoke(flow, inUse) ?? false))
            inUse = null;

        return AudioDeviceMenu.From(endpoints, inUse);
    }

    /// <summary>The id saved for <paramref name="flow"/> right now, unread from the platform.</summary>
    /// <param name="flow">Which of the platform's two endpoint flows to read.</param>
    /// <returns>The id that was saved, or <c>null</c> for the platform's own default.</returns>
    public string? Saved(AudioFlow flow) => choice.Saved(flow);

    /// <summary>Raised when the saved id was picked again and <see cref="Refused"/> answered "retry".</summary>
    public event Action<AudioFlow>? RetryRequested;

    /// <summary>
    /// Stores a new choice. <c>null</c> follows the platform's default again.
    /// </summary>
    public void Pick(AudioFlow flow, string? id, string from)
    {
        // Only a non-null id equal to the saved one is treated as a repeat. Picking the default
        // while already on it saves again.
        if (id is not null && id == choice.Saved(flow))
        {
            // With no Refused set, a repeat pick is always skipped. In either case nothing is
            // saved.
            var retried = Refused?.Invoke(flow, id) ?? false;
            Log?.Invoke($"[audio] {flow.ToString().ToLowerInvariant()} device picked again from={from} outcome={(retried ? "retry" : "skipped")}");
            if (retried)
                RetryRequested?.Invoke(flow);
            return;
        }

        // The pick is logged before it is saved.
        Log?.Invoke($"[audio] {flow.ToString().ToLowerInvariant()} {(id is null ? "default" : "device")} picked from={from}");
        choice.Save(flow, id);
    }

    /// <summary>Diagnostic sink the caller wires; nothing is logged while it is <c>null</c>.</summary>
    public Action<string>? Log { get; set; }
}

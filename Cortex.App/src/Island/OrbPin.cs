/*
 * Lets the orb be pinned to one display or follow the current window, keeping the choice in the
 * island settings as a display id where null means unpinned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cortex.App.Island;

public sealed class OrbPin
{
    private readonly IIslandSettings settings;
    private readonly Func<IReadOnlyList<IslandDisplay>> displays;

    public OrbPin(IIslandSettings settings, Func<IReadOnlyList<IslandDisplay>> displays)
    {
        this.settings = settings;
        this.displays = displays;
    }

    public event Action? Changed;

    public string? DisplayId => settings.PinnedDisplayId;

    public IReadOnlyList<IslandMenuDisplay> Displays() => IslandDisplays
        .Named(displays())
        .Select(named => new IslandMenuDisplay(named.display.Id, named.label))
        .ToList();

    public IReadOnlyList<OrbPinChoice> Choices()
    {
        var choices = new List<OrbPinChoice>
        {
            new(null, "The window you're in"),
        };
        choices.AddRange(Displays()
            .Select(display => new OrbPinChoice(display.Id, display.Name)));
        return choices;
    }

    public OrbPinChoice Current()
    {
        var choices = Choices();
        // A stored id matching no listed display falls back to choices[0], the unpinned entry,
        // which always exists.
        return choices.FirstOrDefault(choice => choice.DisplayId is { } id && id == DisplayId)
            ?? choices[0];
    }

    public void Set(string? displayId)
    {
        // Setting the same id again is a no-op, so Changed fires only on a real change.
        if (displayId == settings.PinnedDisplayId) return;
        settings.PinnedDisplayId = displayId;
        Changed?.Invoke();
    }
}

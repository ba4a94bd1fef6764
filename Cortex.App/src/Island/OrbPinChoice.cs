namespace Cortex.App.Island;

/// One screen the orb can be pinned to, as a popup shows it (island.sidecar.window).
///
/// Mirrors the sidecar's own "DisplayId" exactly (`\\.\DISPLAY1`) so a pin chosen here is
/// matched byte-for-byte against the monitor the sidecar enumerated, never a reordering of
/// it.
public sealed record OrbPinChoice(string DisplayId, string Title);

using Cortex.Wire.Voice;

namespace Cortex.App.Shared;

/// <summary>A cortex://call link: whether its mode is one the app knows, and that mode (null for a plain talk).</summary>
public sealed record CortexCallLink(bool Known, CallStartMode? Mode);

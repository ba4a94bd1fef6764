namespace Cortex.App.Call;

/// <summary>
/// The keyboard's hold on the microphone: opening the composer mutes the mic and remembers how it
/// was, closing it puts that back.
/// </summary>
public readonly record struct ComposerMute(bool Composing, bool WasMuted)
{
    /// <summary>The composer shut, holding nothing.</summary>
    public static ComposerMute Closed => default;

    /// <summary>Opens the composer over a mic in the given state; the mic goes muted.</summary>
    public static (ComposerMute Compose, bool Muted) Enter(bool micMuted) =>
        (new ComposerMute(true, micMuted), true);

    /// <summary>Closes the composer; the mic goes back to how it was before.</summary>
    public static (ComposerMute Compose, bool Muted) Exit(ComposerMute compose) =>
        (Closed, compose.Composing ? compose.WasMuted : false);
}

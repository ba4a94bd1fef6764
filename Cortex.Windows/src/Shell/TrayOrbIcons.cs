using System.Drawing;

namespace Cortex.Windows.Shell;

/// <summary>
/// The tray's two orbs, idle and recording a meeting, as icons and as the icon handles the
/// notification area takes. A missing recording orb falls back to the idle one; with neither,
/// the handle is zero. Disposing frees both.
/// </summary>
public sealed class TrayOrbIcons(Icon? idle, Icon? recording) : IDisposable
{
    /// <summary>The orb for the state, or null when its file was missing.</summary>
    public Icon? For(bool recordingMeeting) => recordingMeeting ? recording ?? idle : idle;

    /// <summary>The orb's icon handle for the shell; zero when there is no orb.</summary>
    public nint HandleFor(bool recordingMeeting) => For(recordingMeeting)?.Handle ?? 0;

    public void Dispose()
    {
        idle?.Dispose();
        recording?.Dispose();
    }
}

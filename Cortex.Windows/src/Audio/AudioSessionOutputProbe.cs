using System.Diagnostics;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace Cortex.Windows.Audio;

/// <summary>Which apps are playing sound right now: the processes with an active audio session on the default output.</summary>
public sealed class AudioSessionOutputProbe
{
    /// <summary>The process names playing now; empty when there is no output.</summary>
    public IReadOnlyList<string> Playing()
    {
        var playing = new List<string>();
        using var devices = new MMDeviceEnumerator();
        if (!devices.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
            return playing;
        using var output = devices.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
        var sessions = output.AudioSessionManager.Sessions;
        for (var i = 0; i < sessions.Count; i++)
        {
            var session = sessions[i];
            if (session.State != AudioSessionState.AudioSessionStateActive || session.IsSystemSoundsSession)
                continue;
            try
            {
                using var process = Process.GetProcessById((int)session.GetProcessID);
                playing.Add(process.ProcessName);
            }
            catch (ArgumentException)
            {
                // The process ended between the listing and the look-up.
            }
        }
        return playing;
    }
}

using System.Runtime.InteropServices;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Config;
using Cortex.Windows.Audio;
using Cortex.Windows.Storage;

namespace Cortex.App.WinUI.SelfCheck;

/// <summary>
/// The "Cortex checks" run (<c>--self-check</c>): whether Cortex can hear (a microphone is
/// there), speak (a sound output is there) and reach its service (the API address it is set to
/// answers). One line a check; the exit code is 0 when all pass and 1 when one fails.
/// </summary>
public static class SelfCheckRun
{
    /// <summary>How long the service gets to answer.</summary>
    public static readonly TimeSpan ReachWait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Runs the checks on this PC with the saved server; the lines go to the console Cortex was
    /// started from, or into a message box when there is none (the Start menu shortcut).
    /// </summary>
    public static int Run(bool console)
    {
        var serverSettings = new ServerSettingsStore(new SettingsKeyValueStore(new JsonSettingsStore()));
        var config = AppConfig.LoadWithSaved(serverSettings.AsConfigValues(), out var ignored);
        var lines = new StringWriter();
        if (ignored is not null)
        {
            lines.WriteLine($"saved server ignored: {ignored.Message}");
        }
        int code;
        using (var devices = new WindowsAudioEndpoints())
        {
            code = RunAsync(devices, config.ApiBaseUrl, null, lines).GetAwaiter().GetResult();
        }
        if (console)
        {
            Console.Out.Write(lines.ToString());
            Console.Out.Flush();
        }
        else
        {
            MessageBoxW(0, lines.ToString(), "Cortex checks", code == 0 ? InformationIcon : WarningIcon);
        }
        return code;
    }

    /// <summary>Runs the three checks against these devices and this address, writing one line each.</summary>
    public static async Task<int> RunAsync(IAudioEndpointCatalog devices, Uri api, HttpMessageHandler? network,
        TextWriter output)
    {
        var hear = Device(devices, AudioFlow.Capture);
        output.WriteLine(hear is { } microphone
            ? $"ok    hear: microphone \"{microphone}\""
            : "FAIL  hear: no microphone is there");
        var speak = Device(devices, AudioFlow.Render);
        output.WriteLine(speak is { } speakers
            ? $"ok    speak: sound output \"{speakers}\""
            : "FAIL  speak: no sound output is there");
        var reach = await ReachAsync(api, network).ConfigureAwait(false);
        output.WriteLine(reach is null
            ? $"ok    reach: {api} answers"
            : $"FAIL  reach: {api} does not answer ({reach})");
        return hear is not null && speak is not null && reach is null ? 0 : 1;
    }

    /// <summary>The name of the default device of the flow, else of the first one; null when there is none.</summary>
    private static string? Device(IAudioEndpointCatalog devices, AudioFlow flow)
    {
        try
        {
            var listed = devices.List(flow);
            return (listed.Default ?? listed.All.FirstOrDefault())?.Name;
        }
        catch (Exception error) when (error is COMException or InvalidOperationException or DllNotFoundException
            or PlatformNotSupportedException or TypeInitializationException)
        {
            return null;
        }
    }

    /// <summary>Null when the address answers with any HTTP response; otherwise why not.</summary>
    private static async Task<string?> ReachAsync(Uri api, HttpMessageHandler? network)
    {
        using var http = network is null ? new HttpClient() : new HttpClient(network, disposeHandler: false);
        http.Timeout = ReachWait;
        try
        {
            using var response = await http.GetAsync(api, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            return null;
        }
        catch (HttpRequestException error)
        {
            return error.Message;
        }
        catch (TaskCanceledException)
        {
            return $"no answer within {ReachWait.TotalSeconds:0} s";
        }
    }

    private const uint InformationIcon = 0x40;
    private const uint WarningIcon = 0x30;

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int MessageBoxW(nint owner, string text, string caption, uint type);
}

using Cortex.Core.Desktop;

namespace Cortex.Windows.Audio;

/// <summary>
/// Offers to record a meeting when a meeting app (Zoom, Teams, Webex, Slack, Discord, Skype)
/// starts using the microphone or playing sound. Each app is offered once until it lets go of
/// both again; nothing is offered while <c>mayOffer</c> says no or the person turned the offer
/// off (<see cref="OfferKey"/>).
/// </summary>
public sealed class MeetingAppDetector : IDisposable
{
    /// <summary>The setting that turns the offer off when "false".</summary>
    public const string OfferKey = "meeting.offer_recording";

    /// <summary>How often the microphone's users are read (a few registry keys).</summary>
    public static readonly TimeSpan MicPollInterval = TimeSpan.FromSeconds(2);

    /// <summary>How often the apps playing sound are read (the audio sessions, a heavier read).</summary>
    public static readonly TimeSpan OutputPollInterval = TimeSpan.FromSeconds(5);

    /// <summary>The meeting apps by a part of their process or package name, and the name the offer uses.</summary>
    private static readonly (string Part, string Name)[] Apps =
    [
        ("zoom", "Zoom"),
        ("teams", "Teams"),
        ("webex", "Webex"),
        ("slack", "Slack"),
        ("discord", "Discord"),
        ("skype", "Skype"),
    ];

    private readonly ConsentStoreMicProbe mic;
    private readonly IKeyValueStore store;
    private readonly Func<bool> mayOffer;
    private readonly Action<string> offer;
    private readonly TimeProvider time;
    private readonly Action<string> log;
    private readonly AudioSessionOutputProbe output;
    private readonly TimeSpan outputEvery;
    private readonly object gate = new();
    private readonly HashSet<string> offered = [];
    private HashSet<string> playing = [];
    private ITimer? micTimer;
    private ITimer? outputTimer;

    public MeetingAppDetector(ConsentStoreMicProbe mic, IKeyValueStore store, Func<bool> mayOffer, Action<string> offer,
        TimeProvider? time, Action<string> log, AudioSessionOutputProbe output, TimeSpan outputPollInterval)
    {
        this.mic = mic;
        this.store = store;
        this.mayOffer = mayOffer;
        this.offer = offer;
        this.time = time ?? TimeProvider.System;
        this.log = log;
        this.output = output;
        outputEvery = outputPollInterval;
    }

    /// <summary>The meeting app a process or package name belongs to; null when it is none.</summary>
    public static string? MeetingApp(string name)
    {
        foreach (var (part, app) in Apps)
        {
            if (name.Contains(part, StringComparison.OrdinalIgnoreCase))
            {
                return app;
            }
        }
        return null;
    }

    /// <summary>Starts watching.</summary>
    public void Start()
    {
        lock (gate)
        {
            micTimer ??= time.CreateTimer(_ => Poll(readOutput: false), null, MicPollInterval, MicPollInterval);
            outputTimer ??= time.CreateTimer(_ => Poll(readOutput: true), null, outputEvery, outputEvery);
        }
    }

    public void Dispose()
    {
        lock (gate)
        {
            micTimer?.Dispose();
            outputTimer?.Dispose();
            micTimer = outputTimer = null;
        }
    }

    private void Poll(bool readOutput)
    {
        try
        {
            var onMic = Meetings(mic.InUse());
            if (readOutput)
            {
                var nowPlaying = Meetings(output.Playing());
                lock (gate)
                {
                    playing = nowPlaying;
                }
            }
            HashSet<string> busy;
            lock (gate)
            {
                busy = [.. onMic, .. playing];
                // An app that let go of both can be offered again next time.
                offered.IntersectWith(busy);
            }
            foreach (var app in busy)
            {
                Consider(app);
            }
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[meeting] detector read failed error=" + error.GetType().Name);
        }
    }

    private void Consider(string app)
    {
        lock (gate)
        {
            if (offered.Contains(app))
            {
                return;
            }
        }
        if (store.GetString(OfferKey) == "false" || !mayOffer())
        {
            return;
        }
        lock (gate)
        {
            if (!offered.Add(app))
            {
                return;
            }
        }
        log("[meeting] offer app=" + app);
        offer(app);
    }

    private static HashSet<string> Meetings(IReadOnlyList<string> names)
    {
        var apps = new HashSet<string>();
        foreach (var name in names)
        {
            if (MeetingApp(name) is { } app)
            {
                apps.Add(app);
            }
        }
        return apps;
    }
}

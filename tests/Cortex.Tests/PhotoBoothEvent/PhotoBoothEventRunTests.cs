using System.Collections.Concurrent;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.ViewModels;
using Cortex.Core.Config;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.Storage;

namespace Cortex.Tests.PhotoBoothEvent;

/// <summary>
/// The photo booth event run as the program joins it: <see cref="PhotoBoothEventMode"/> over a
/// <see cref="PhotoBoothEventHost"/> on <see cref="AppServices"/>, with the head's window faked.
/// Off Windows there is no model server, no WASAPI and no memory figures, so the booth never warms
/// (no visitor is looked for) and the staff panel cannot be drawn: what runs is the event's own work
/// around that (window, model readying, the call, the supervisor's retries, staff buttons).
/// </summary>
public sealed class PhotoBoothEventRunTests : IAsyncLifetime
{
    private readonly string root = Directory.CreateTempSubdirectory("cortex-booth-event-").FullName;
    private readonly ConcurrentQueue<string> log = new();
    private readonly object uiGate = new();
    private readonly ManualTime time = new();
    private readonly List<FakeBoothWindow> windows = [];
    private readonly PhotoBoothChatSession chat = new();
    private AppServices services = null!;
    private ShellViewModel shell = null!;
    private PhotoBoothEventMode mode = null!;

    /// <summary>The program's own parts, built as the head builds them; the network refuses every request.</summary>
    public Task InitializeAsync()
    {
        var settings = new JsonSettingsStore(Path.Combine(root, "settings.json"));
        // The booth's speech server: a port on this machine nothing listens on.
        new SettingsKeyValueStore(settings).SetString("offline.serverUrl", $"http://127.0.0.1:{Loopback.FreePort()}");
        services = ProgramServices.Build(settings, log.Enqueue, new RefusingNetwork());
        shell = new ShellViewModel(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()));
        mode = new PhotoBoothEventMode(new PhotoBoothEventHost(services, shell, chat, log.Enqueue), time, Ui, log.Enqueue)
        {
            NewWindow = () => { var w = new FakeBoothWindow(); windows.Add(w); return w; },
        };
        return Task.CompletedTask;
    }

    [Fact]
    public async Task An_event_opens_its_window_retries_the_model_and_the_call_it_cannot_start_and_gives_the_pc_back_when_staff_close_it()
    {
        var laid = new List<IPhotoBoothWindow?>();
        mode.Laid += laid.Add;

        Ui(() => mode.Start("test"));

        var window = Assert.Single(windows);
        Assert.True(mode.IsOn && window.IsOpen && shell.IsEventLocked);
        Assert.Same(window, Assert.Single(laid));
        Assert.Equal(ShellCover.Booth, shell.Cover);
        // The model is not on this PC: readying asks the network for it, which refuses (or finds no
        // network to ask); and the booth's conversation cannot open here. Each part goes down.
        await Wait.Until(() => Logged("part down part=model why=download_failed") && Logged("part down part=listening"));
        // The saved http address of the speech server is dialled as a socket; nothing answers there.
        Assert.True(Logged("socket open failed error=WebSocketException"));
        var calls = Count("event call ended");
        var readyings = Count("download outcome=");

        // Two seconds on, the supervisor tries both again: a new conversation and a new readying.
        Ui(() => time.Advance(TimeSpan.FromSeconds(2)));
        await Wait.Until(() => Count("event call ended") > calls && Count("download outcome=") > readyings);
        // Until the booth is warm, the warm-up card tells what failed; the trouble screen stays off.
        var failed = VisionSupportText.DidntDownload(services.PhotoBoothDownloads.State);
        Assert.Contains(window.Warmups, card => card.Error == failed);
        Assert.Equal(PhotoBoothTrouble.None, window.LastTrouble);

        // The person closes the window from its title bar: the booth opens a fresh one.
        Ui(window.CloseByPerson);
        var second = windows[^1];
        Assert.True(window.Closed && second.IsOpen && mode.IsOn);
        Assert.NotSame(window, second);
        // The old window's late events are its own, not the booth's.
        Ui(window.CloseByPerson);
        Assert.Equal(2, windows.Count);

        // Staff clear the wall: the photos left on this PC go.
        var wall = services.PhotoBoothWall.Folder;
        Directory.CreateDirectory(wall);
        File.WriteAllBytes(Path.Combine(wall, "visitor-1.png"), [1]);
        Ui(() => second.Press(PhotoBoothStaffAction.ClearWall));
        await Wait.Until(() => Logged("[photo-booth] staff cleared wall"));
        Assert.False(File.Exists(Path.Combine(wall, "visitor-1.png")));

        // Staff close the event: the window goes and the PC is handed back.
        Ui(() => second.Press(PhotoBoothStaffAction.Close));
        Assert.False(mode.IsOn);
        Assert.True(second.Closed);
        Assert.Null(laid[^1]);
        Assert.False(shell.IsEventLocked);
        Assert.NotEqual(ShellCover.Booth, shell.Cover);
        Assert.Contains("[photo-booth] event off why=staff", log);
        // Its timers went with it: time passing retries nothing.
        var ended = Count("event call ended");
        Ui(() => time.Advance(TimeSpan.FromSeconds(40)));
        Assert.Equal(2, windows.Count);
        Assert.Equal(ended, Count("event call ended"));
    }

    [Fact]
    public void An_event_without_its_model_offline_is_refused_and_one_held_by_the_microphone_starts_when_it_is_free_or_gives_up_after_2_min()
    {
        var refused = new List<(string Why, long Remaining)>();
        mode.Refused += (why, remaining) => refused.Add((why, remaining));
        mode.Online = () => false;
        Ui(() => mode.Start("door"));
        Assert.Equal("door", Assert.Single(refused).Why);
        Assert.True(refused[0].Remaining > 0);
        Assert.False(mode.IsOn);
        Assert.Empty(windows);

        mode.Online = () => true;
        string? busy = "meeting";
        mode.HeldBy = () => busy;
        Ui(() => mode.Start("door"));
        Assert.True(mode.IsHeld);
        Ui(() => time.Advance(TimeSpan.FromSeconds(119)));
        Assert.True(mode.IsHeld && !mode.IsOn);
        Ui(() => time.Advance(TimeSpan.FromSeconds(1)));
        Assert.False(mode.IsHeld);
        Assert.Contains("[photo-booth] event held gave up why=meeting after_s=120", log);
        Ui(() => time.Advance(TimeSpan.FromSeconds(10)));
        Assert.Empty(windows);

        // Held again, then the meeting lets the microphone go: the next retry starts the event.
        Ui(() => mode.Start("door"));
        busy = null;
        Ui(() => time.Advance(TimeSpan.FromSeconds(2)));
        Assert.True(mode.IsOn && !mode.IsHeld);
        Assert.True(Assert.Single(windows).IsOpen);
        Ui(() => mode.Stop("test"));
        Assert.False(mode.IsOn);
    }

    public async Task DisposeAsync()
    {
        await services.DisposeAsync();
        await chat.DisposeAsync();
        try { Directory.Delete(root, recursive: true); } catch (IOException) { }
    }

    private void Ui(Action work)
    {
        lock (uiGate) work();
    }

    private bool Logged(string part) => log.Any(line => line.Contains(part));

    private int Count(string part) => log.Count(line => line.Contains(part));
}

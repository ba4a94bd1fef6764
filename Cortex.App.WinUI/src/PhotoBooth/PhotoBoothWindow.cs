/*
 * Runs a photo booth in its own window: it opens a colour camera through MediaCapture, shows its
 * live picture, keeps the newest frame under a lock for face checks and photos, and runs a
 * countdown that ends by encoding that frame as PNG and raising Taken. Camera state only changes
 * through Move, which hops to the window's thread, ignores repeats, refreshes the cover and the
 * shoot button and raises CameraChanged. The wall, warm-up card, trouble cover and staff panel are
 * overlays stacked in one Grid. Listening is derived from the countdown, the shown photo and the
 * wall, and ListeningChanged follows its changes. Close marks its own closing, so only a close by
 * the person raises ClosedByPerson.
 */
using System.Runtime.InteropServices;
using Cortex.App.Composition;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.PhotoBooth;
using Cortex.Windows.Storage;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Graphics;
using Windows.Graphics.Imaging;
using Windows.Media.Capture;
using Windows.Media.Capture.Frames;
using Windows.Media.Core;
using Windows.Media.FaceAnalysis;
using Windows.Media.MediaProperties;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace Cortex.App.PhotoBooth;

/// <summary>
/// The photo booth's own window: the camera's live picture, a countdown and the photo it takes, the
/// wall of earlier visitors, the warm-up card, the attract line, the trouble cover and the staff
/// panel. It owns the camera for the visit and hands each photo back through <see cref="Taken"/>.
/// </summary>
public sealed class PhotoBoothWindow : Window, IPhotoBoothWindow
{
    /// <summary>How long the countdown before a photo runs.</summary>
    private const int CountdownSeconds = 3;

    /// <summary>How long OpenAsync waits for the first frame before answering Warming.</summary>
    private static readonly TimeSpan FirstFrameWait = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Index handed to SetWindowLongPtr in PlaceForEvent to give the window an owner.
    /// </summary>
    private const int GwlpHwndParent = -8;

    [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
    private static extern nint SetWindowLongPtr(nint hwnd, int index, nint value);

    private readonly PhotoBoothWall wall;
    private readonly Action<string> log;
    private readonly Grid root = new();
    private readonly MediaPlayerElement preview = new() { AutoPlay = true, Stretch = Stretch.UniformToFill };
    private readonly Image photo = new() { Stretch = Stretch.Uniform, Visibility = Visibility.Collapsed };
    private readonly TextBlock countdown = new() { FontSize = 120, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
    private readonly TextBlock cover = new() { FontSize = 22, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(48) };
    private readonly TextBlock attract = new() { FontSize = 36, Text = "Say hello, and ask for your photo", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(24, 24, 24, 96), TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };
    private readonly TextBlock notice = new() { Text = PhotoBoothText.Notice, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(12) };
    private readonly StackPanel actions = new() { Orientation = Orientation.Horizontal, Spacing = 12, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(24, 24, 24, 48) };
    private readonly Button shoot = new() { Content = "Take my photo" };
    private readonly Button share = new() { Content = "Share to the wall", Visibility = Visibility.Collapsed };
    private readonly Button again = new() { Content = PhotoBoothText.BackToCamera, Visibility = Visibility.Collapsed };
    private readonly Button seeWall = new() { Content = PhotoBoothText.SeeWall };
    private readonly Grid wallView = new() { Visibility = Visibility.Collapsed };
    private readonly TextBlock wallTitle = new() { FontSize = 28, Margin = new Thickness(24) };
    private readonly GridView wallPhotos = new() { SelectionMode = ListViewSelectionMode.None, Margin = new Thickness(24, 0, 24, 24) };
    private readonly Border trouble = new() { Visibility = Visibility.Collapsed, Padding = new Thickness(24), HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Top };
    private readonly TextBlock troubleLine = new() { FontSize = 20, TextWrapping = TextWrapping.Wrap };
    private readonly ScrollViewer staff = new() { Visibility = Visibility.Collapsed, Padding = new Thickness(24) };
    private readonly PhotoBoothWarmupView warmup;
    private readonly DispatcherQueueTimer tick;
    /// <summary>
    /// Guards latest, which the frame reader's thread replaces while FacesAsync, LatestPngAsync and
    /// StopCameraAsync read or free it.
    /// </summary>
    private readonly object frameGate = new();
    private MediaCapture? capture;
    private MediaFrameReader? reader;
    /// <summary>
    /// Owned by this window: a replaced or stopped frame is disposed under frameGate, and readers
    /// take a copy before using it.
    /// </summary>
    private SoftwareBitmap? latest;
    /// <summary>
    /// Colour-capable source groups from the last StartCameraAsync; groupIndex points into it
    /// whenever it is not empty.
    /// </summary>
    private IReadOnlyList<MediaFrameSourceGroup> groups = [];
    private int groupIndex;
    /// <summary>
    /// Frames since the camera last started; StopCameraAsync zeroes it, and the first increment
    /// writes the preview file.
    /// </summary>
    private int frames;
    /// <summary>
    /// Completed by OnFrame; StartCameraAsync waits on it for at most FirstFrameWait.
    /// </summary>
    private TaskCompletionSource? firstFrame;
    /// <summary>
    /// Seconds left in the countdown, 0 when idle; only StartCountdown moves it off 0, and only
    /// from 0.
    /// </summary>
    private int counting;
    /// <summary>
    /// The photo on show; while set, Listening is false until BackToCamera clears it.
    /// </summary>
    private PhotoBoothShot? shot;
    private bool open;
    /// <summary>Kept beside the wall's visibility, so Listening can be read from any thread.</summary>
    private volatile bool wallShown;
    /// <summary>
    /// Set by Close before closing, so the Closed handler can tell that close from one by the
    /// person.
    /// </summary>
    private bool closing;
    /// <summary>
    /// Stays empty until the first frame has been written to disk.
    /// </summary>
    private string previewPath = "";

    public PhotoBoothWindow(PhotoBoothWall wall, Action<string> log)
    {
        this.wall = wall;
        this.log = log;
        Title = PhotoBoothText.Title;
        // The warm-up card's retry press is passed on as RetryAsked.
        warmup = new PhotoBoothWarmupView(() => RetryAsked?.Invoke());
        warmup.Root.Visibility = Visibility.Collapsed;
        Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(preview, PhotoBoothText.PreviewName);

        shoot.Click += (_, _) => StartCountdown();
        share.Click += (_, _) => ShareShot();
        again.Click += (_, _) => BackToCamera();
        seeWall.Click += (_, _) => ShowWall();
        actions.Children.Add(shoot);
        actions.Children.Add(share);
        actions.Children.Add(again);
        actions.Children.Add(seeWall);

        var back = new Button { Content = PhotoBoothText.BackToCamera, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(24) };
        back.Click += (_, _) => BackToCamera();
        wallView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        wallView.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        wallView.Children.Add(wallTitle);
        wallView.Children.Add(back);
        Grid.SetRow(wallPhotos, 1);
        wallView.Children.Add(wallPhotos);
        wallView.Background = new SolidColorBrush(Microsoft.UI.Colors.Black);

        trouble.Background = new SolidColorBrush(global::Windows.UI.Color.FromArgb(0xE0, 0x20, 0x20, 0x20));
        troubleLine.Foreground = new SolidColorBrush(Microsoft.UI.Colors.White);
        trouble.Child = troubleLine;

        // Children are drawn in the order added, so the staff panel lies over the trouble cover,
        // which lies over the warm-up card, the wall and the live picture.
        root.Background = new SolidColorBrush(Microsoft.UI.Colors.Black);
        root.Children.Add(preview);
        root.Children.Add(photo);
        root.Children.Add(cover);
        root.Children.Add(countdown);
        root.Children.Add(attract);
        root.Children.Add(actions);
        root.Children.Add(notice);
        root.Children.Add(wallView);
        root.Children.Add(warmup.Root);
        root.Children.Add(trouble);
        root.Children.Add(staff);
        Content = root;

        // The timer comes from the window's dispatcher, so Count always runs on the window's
        // thread.
        tick = DispatcherQueue.CreateTimer();
        tick.Interval = TimeSpan.FromSeconds(1);
        tick.Tick += (_, _) => Count();
        wall.Changed += OnWallChanged;
        // Runs for every close; the camera is let go without waiting, and ClosedByPerson fires
        // only when Close did not start it.
        Closed += (_, _) =>
        {
            tick.Stop();
            wall.Changed -= OnWallChanged;
            open = false;
            _ = StopCameraAsync();
            if (!closing)
            {
                ClosedByPerson?.Invoke();
            }
        };
        // Draws the starting Opening state, which also decides whether the shoot button is
        // enabled.
        ReflectCamera();
    }

    /// <summary>The camera the staff chose, by id or name; null or empty for the first one found.</summary>
    public Func<string?>? CameraPick { get; set; }

    /// <summary>The window's content, for a shot of it.</summary>
    public FrameworkElement? Root => Content as FrameworkElement;

    public nint Handle => WinRT.Interop.WindowNative.GetWindowHandle(this);

    public bool IsOpen => open;

    public PhotoBoothCameraState Camera { get; private set; } = PhotoBoothCameraState.Opening;

    /// <summary>
    /// True only with no countdown, no photo on show and no wall; counting and wallShown are read
    /// so other threads see current values.
    /// </summary>
    public bool Listening => Volatile.Read(ref counting) == 0 && shot is null && !wallShown;

    public string PreviewPath => previewPath;

    /// <summary>
    /// With no groups this is a placeholder option with an empty id, so groupIndex is never used on
    /// an empty list.
    /// </summary>
    public PhotoBoothCameraOption OpenCamera => groups.Count == 0
        ? new PhotoBoothCameraOption("", "No camera", false)
        : Option(groups[groupIndex]);

    public int CameraCount => groups.Count;

    public int CameraFrames => Volatile.Read(ref frames);

    public event Action<PhotoBoothCameraState>? CameraChanged;

    public event Action? ClosedByPerson;

    public event Action<PhotoBoothShot>? Taken;

    public event Action? ListeningChanged;

    public event Action? RetryAsked;

    public event Action<PhotoBoothStaffAction>? StaffActed;

    public event Action? SharedToWall;

    public Task<PhotoBoothCameraState> OpenAsync() => OpenAsync(overtake: false);

    /// <summary>Shows the window and opens its camera; with overtake, the window is also brought to the front.</summary>
    public async Task<PhotoBoothCameraState> OpenAsync(bool overtake)
    {
        // Only the first call shows the window; later calls bring it forward only with overtake.
        if (!open)
        {
            open = true;
            AppWindow.Show(overtake);
        }
        else if (overtake)
        {
            Activate();
        }
        // Each call restarts the camera, even an open one, choosing it through CameraPick.
        return await StartCameraAsync(null);
    }

    /// <summary>Our own close: the camera is let go and ClosedByPerson is not raised.</summary>
    public new void Close()
    {
        // Set before base.Close, because the Closed handler reads it during that call.
        closing = true;
        open = false;
        base.Close();
    }

    /// <summary>Takes the right part of the monitor for an event, owned by the main window.</summary>
    public void PlaceForEvent(RectInt32 bounds, nint owner)
    {
        ToolWindows.Float(this, onTop: false);
        // Makes owner the owning window of this one through its window handle.
        SetWindowLongPtr(Handle, GwlpHwndParent, owner);
        AppWindow.MoveAndResize(bounds);
        // Counts as open without a camera, so a later OpenAsync skips showing and only starts the
        // camera.
        if (!open)
        {
            open = true;
        }
        AppWindow.Show(false);
    }

    public void Ready()
    {
        warmup.Root.Visibility = Visibility.Collapsed;
        ReflectCamera();
    }

    public void Warming(PhotoBoothWarmup progress)
    {
        warmup.Show(progress);
        warmup.Root.Visibility = Visibility.Visible;
    }

    /// <summary>The attract line over the live picture, on or off.</summary>
    public void Attract(bool overtake)
    {
        attract.Visibility = overtake ? Visibility.Visible : Visibility.Collapsed;
    }

    public void NewVisitor()
    {
        staff.Visibility = Visibility.Collapsed;
        // A new visitor starts on the live picture with the staff panel shut, dropping any photo
        // or wall left over.
        BackToCamera();
    }

    public void Trouble(PhotoBoothTrouble kind)
    {
        troubleLine.Text = kind switch
        {
            PhotoBoothTrouble.Camera => PhotoBoothText.CameraRecovering,
            PhotoBoothTrouble.Engine => "One moment, the booth is getting ready again.",
            PhotoBoothTrouble.SpeechServer => "One moment, the booth's voice is starting again.",
            PhotoBoothTrouble.Listening => "One moment, the booth can't hear the room right now.",
            _ => "",
        };
        // Any kind but None shows the cover, whatever its text.
        trouble.Visibility = kind == PhotoBoothTrouble.None ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>The staff panel with these numbers; null closes it.</summary>
    public void Staff(PhotoBoothStaffView? view)
    {
        if (view is null)
        {
            staff.Visibility = Visibility.Collapsed;
            staff.Content = null;
            return;
        }
        // The panel is built anew on each call, so the numbers shown are those of the latest view.
        var panel = new StackPanel { Spacing = 6, Background = new SolidColorBrush(Microsoft.UI.Colors.White), Padding = new Thickness(24) };
        panel.Children.Add(new TextBlock { Text = "Staff", FontSize = 28 });
        void Fact(string text) => panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap });
        Fact($"Running for {view.Uptime:hh\\:mm\\:ss}");
        Fact($"Visitors {view.Visitors} · photos {view.Photos} · shared {view.Shared} · recoveries {view.Recoveries}");
        Fact($"First sound p50 {Ms(view.FirstAudioP50)} · p95 {Ms(view.FirstAudioP95)}");
        Fact($"Memory free {Mb(view.AvailableMb)} · disk free {Mb(view.FreeDiskMb)}");
        Fact($"Camera: {view.Camera ?? "none"} · preview {view.PreviewPath}");
        Fact($"Judge: {view.Judge}");
        if (view.Downs.Count > 0)
        {
            Fact("Down: " + string.Join(", ", view.Downs));
        }
        if (view.Warning is { } warning)
        {
            Fact(warning);
        }
        if (view.Restarted is { } restarted)
        {
            Fact(restarted);
        }
        foreach (var error in view.LastErrors)
        {
            Fact(error);
        }
        var buttons = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Margin = new Thickness(0, 12, 0, 0) };
        buttons.Children.Add(StaffButton("End the event", PhotoBoothStaffAction.Close));
        buttons.Children.Add(StaffButton("Restart", PhotoBoothStaffAction.Restart));
        buttons.Children.Add(StaffButton("Clear the wall", PhotoBoothStaffAction.ClearWall));
        // Next camera is offered only when the view allows a switch.
        if (view.CanSwitchCamera)
        {
            buttons.Children.Add(StaffButton("Next camera", PhotoBoothStaffAction.NextCamera));
        }
        buttons.Children.Add(StaffButton("Done", PhotoBoothStaffAction.Done));
        panel.Children.Add(buttons);
        staff.Content = panel;
        staff.Visibility = Visibility.Visible;
    }

    /// <summary>The wall of earlier visitors, read from the wall's folder, newest first.</summary>
    public void ShowWall()
    {
        // A missing folder shows an empty wall; present files are sorted by last write time,
        // newest first.
        var files = Directory.Exists(wall.Folder)
            ? new DirectoryInfo(wall.Folder).GetFiles("*.png").OrderByDescending(file => file.LastWriteTimeUtc).ToList()
            : [];
        wallTitle.Text = PhotoBoothText.WallTitle(files.Count);
        wallPhotos.ItemsSource = files.Select(file => new Image
        {
            Source = new BitmapImage(new Uri(file.FullName)),
            Width = 240,
            Height = 180,
            Stretch = Stretch.UniformToFill,
        }).ToList();
        // Listening is compared before and after, so ListeningChanged fires only when opening the
        // wall turned it off.
        var was = Listening;
        wallShown = true;
        wallView.Visibility = Visibility.Visible;
        if (was != Listening)
        {
            ListeningChanged?.Invoke();
        }
    }

    public async Task<PhotoBoothFaces> FacesAsync()
    {
        SoftwareBitmap? frame;
        lock (frameGate)
        {
            // Copied under the lock so detection works on its own bitmap while new frames keep
            // replacing latest.
            frame = latest is null ? null : SoftwareBitmap.Copy(latest);
        }
        if (frame is null || !FaceDetector.IsSupported)
        {
            return PhotoBoothFaces.None;
        }
        using (frame)
        {
            // The frame is converted to the first pixel format the detector reports, since it does
            // not take the Bgra8 frames as kept.
            var format = FaceDetector.GetSupportedBitmapPixelFormats().FirstOrDefault();
            using var gray = SoftwareBitmap.Convert(frame, format);
            var detector = await FaceDetector.CreateAsync();
            var faces = await detector.DetectFacesAsync(gray);
            if (faces.Count == 0)
            {
                return PhotoBoothFaces.None;
            }
            // The widest face as a share of the frame width: a 320-pixel box in a 1280-pixel frame
            // gives 0.25; Math.Max keeps a zero width from dividing by 0.
            var widest = faces.Max(face => (double)face.FaceBox.Width) / Math.Max(1, gray.PixelWidth);
            return new PhotoBoothFaces(faces.Count, widest);
        }
    }

    /// <summary>
    /// Retries the same camera when cameras were found, otherwise lets StartCameraAsync pick again.
    /// </summary>
    public Task<PhotoBoothCameraState> RetryCameraAsync() => StartCameraAsync(groups.Count == 0 ? null : groupIndex);

    /// <summary>Opens the next camera found; the preview is set on the window's thread, whichever thread asks.</summary>
    public async Task<PhotoBoothCameraOption> NextCameraAsync()
    {
        // Off the window's thread the call is queued to run there and its result passed back;
        // continuations run asynchronously so the caller's code never resumes on the window's
        // thread inside SetResult.
        if (!DispatcherQueue.HasThreadAccess)
        {
            var done = new TaskCompletionSource<PhotoBoothCameraOption>(TaskCreationOptions.RunContinuationsAsynchronously);
            if (!DispatcherQueue.TryEnqueue(async () =>
                {
                    try { done.SetResult(await NextCameraAsync()); }
                    catch (Exception error) { done.SetException(error); }
                }))
            {
                // When the queue refuses the work, the current camera is answered and nothing
                // changes.
                return OpenCamera;
            }
            return await done.Task.ConfigureAwait(false);
        }
        // With one camera nothing restarts; with three, index 2 moves to (2 + 1) % 3 = 0.
        if (groups.Count > 1)
        {
            await StartCameraAsync((groupIndex + 1) % groups.Count);
        }
        return OpenCamera;
    }

    /// <summary>
    /// A missing figure shows a dash instead of a number.
    /// </summary>
    private static string Ms(long? value) => value is { } ms ? ms + " ms" : "—";

    private static string Mb(long? value) => value is { } mb ? mb + " MB" : "—";

    private Button StaffButton(string label, PhotoBoothStaffAction action)
    {
        var button = new Button { Content = label };
        button.Click += (_, _) => StaffActed?.Invoke(action);
        return button;
    }

    private static PhotoBoothCameraOption Option(MediaFrameSourceGroup group)
    {
        var panel = group.SourceInfos.FirstOrDefault()?.DeviceInformation?.EnclosureLocation?.Panel;
        // The third value is true only when the device reports a known panel location.
        return new PhotoBoothCameraOption(group.Id, group.DisplayName, panel is not null and not global::Windows.Devices.Enumeration.Panel.Unknown);
    }

    private void OnWallChanged()
    {
        // wall.Changed may be raised on any thread; the wall is redrawn on the window's thread and
        // only while it is showing.
        DispatcherQueue.TryEnqueue(() =>
        {
            if (wallView.Visibility == Visibility.Visible)
            {
                ShowWall();
            }
        });
    }

    private void Move(PhotoBoothCameraState state)
    {
        if (!DispatcherQueue.HasThreadAccess)
        {
            // Queued onto the window's thread, so Camera, the cover and CameraChanged only change
            // there.
            DispatcherQueue.TryEnqueue(() => Move(state));
            return;
        }
        // Repeats are dropped, so CameraChanged fires only on a real change.
        if (Camera == state)
        {
            return;
        }
        Camera = state;
        ReflectCamera();
        CameraChanged?.Invoke(state);
    }

    private void ReflectCamera()
    {
        // Cover answers null for states that need no cover, which hides it.
        var line = PhotoBoothText.Cover(Camera);
        cover.Text = line ?? "";
        cover.Visibility = line is null ? Visibility.Collapsed : Visibility.Visible;
        shoot.IsEnabled = Camera is PhotoBoothCameraState.Ready or PhotoBoothCameraState.Live;
    }

    /// <summary>Opens the camera at this index of the groups found, or the picked one (else the first) when null.</summary>
    private async Task<PhotoBoothCameraState> StartCameraAsync(int? index)
    {
        // The old camera is stopped first, since it is opened with exclusive control and must be
        // released before any reopening.
        await StopCameraAsync();
        Move(PhotoBoothCameraState.Opening);
        try
        {
            // Only groups with a colour source are kept; a failed search is treated as no camera
            // at all.
            groups = (await MediaFrameSourceGroup.FindAllAsync())
                .Where(group => group.SourceInfos.Any(info => info.SourceKind == MediaFrameSourceKind.Color))
                .ToList();
        }
        catch (Exception error)
        {
            log($"[photo-booth] cameras failed error={error.GetType().Name}");
            groups = [];
        }
        if (groups.Count == 0)
        {
            Move(PhotoBoothCameraState.NoCamera);
            return Camera;
        }
        // An index past the end falls back to the pick; a pick matching neither id nor name gives
        // -1 from FindIndex, and Math.Max turns that into 0, the first camera.
        if (index is { } at && at < groups.Count)
        {
            groupIndex = at;
        }
        else
        {
            var pick = CameraPick?.Invoke();
            var picked = string.IsNullOrEmpty(pick)
                ? -1
                : groups.ToList().FindIndex(group => group.Id == pick || group.DisplayName == pick);
            groupIndex = Math.Max(0, picked);
        }
        var chosen = groups[groupIndex];
        var started = new MediaCapture();
        try
        {
            // CPU memory makes frames arrive as SoftwareBitmap, which OnFrame reads; exclusive
            // control lets the booth set the camera up itself.
            await started.InitializeAsync(new MediaCaptureInitializationSettings
            {
                SourceGroup = chosen,
                SharingMode = MediaCaptureSharingMode.ExclusiveControl,
                StreamingCaptureMode = StreamingCaptureMode.Video,
                MemoryPreference = MediaCaptureMemoryPreference.Cpu,
            });
        }
        catch (UnauthorizedAccessException)
        {
            started.Dispose();
            Move(PhotoBoothCameraState.AccessDenied);
            return Camera;
        }
        catch (Exception error)
        {
            started.Dispose();
            log($"[photo-booth] camera open failed error={error.GetType().Name} hr=0x{error.HResult:X8}");
            // MF_E_HW_MFT_FAILED_START_STREAMING and the sharing violation: another app holds it.
            Move(error.HResult is unchecked((int)0xC00D3704) or unchecked((int)0x80070020)
                ? PhotoBoothCameraState.InUse
                : PhotoBoothCameraState.Unavailable);
            return Camera;
        }
        capture = started;
        // Failed can arrive on another thread; Move carries the change to the window's thread.
        started.Failed += (_, failure) =>
        {
            log($"[photo-booth] camera failed code=0x{failure.Code:X8}");
            Move(PhotoBoothCameraState.Unavailable);
        };
        var source = started.FrameSources.Values.First(found => found.Info.SourceKind == MediaFrameSourceKind.Color);
        preview.Source = MediaSource.CreateFromMediaFrameSource(source);
        Move(PhotoBoothCameraState.Warming);
        // Created before the reader starts, so the very first frame can complete it.
        var first = firstFrame = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var frameReader = reader = await started.CreateFrameReaderAsync(source, MediaEncodingSubtypes.Bgra8);
        frameReader.FrameArrived += OnFrame;
        var status = await frameReader.StartAsync();
        if (status != MediaFrameReaderStartStatus.Success)
        {
            log($"[photo-booth] camera frames refused status={status}");
            Move(status == MediaFrameReaderStartStatus.ExclusiveControlNotAvailable
                ? PhotoBoothCameraState.InUse
                : PhotoBoothCameraState.Unavailable);
            return Camera;
        }
        // Waits up to FirstFrameWait; if no frame came, the state stays Warming and that is
        // returned.
        await Task.WhenAny(first.Task, Task.Delay(FirstFrameWait));
        if (first.Task.IsCompleted)
        {
            Move(PhotoBoothCameraState.Ready);
        }
        return Camera;
    }

    private async Task StopCameraAsync()
    {
        // The fields are cleared before the slow stop, so anything running meanwhile finds no
        // camera.
        var frameReader = reader;
        var started = capture;
        reader = null;
        capture = null;
        preview.Source = null;
        if (frameReader is not null)
        {
            // Unhooked before stopping so no frame is handled during or after disposal.
            frameReader.FrameArrived -= OnFrame;
            try
            {
                await frameReader.StopAsync();
            }
            catch (Exception error)
            {
                log($"[photo-booth] camera stop failed error={error.GetType().Name}");
            }
            frameReader.Dispose();
        }
        started?.Dispose();
        lock (frameGate)
        {
            latest?.Dispose();
            latest = null;
        }
        // Reset so the next camera's first frame writes the preview again.
        Volatile.Write(ref frames, 0);
    }

    private void OnFrame(MediaFrameReader sender, MediaFrameArrivedEventArgs args)
    {
        // The latest frame may be missing or hold no bitmap; such arrivals are skipped.
        using var frame = sender.TryAcquireLatestFrame();
        if (frame?.VideoMediaFrame?.SoftwareBitmap is not { } bitmap)
        {
            return;
        }
        // A converted copy is kept because the frame and its bitmap are disposed when the handler
        // ends.
        var kept = SoftwareBitmap.Convert(bitmap, BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied);
        lock (frameGate)
        {
            latest?.Dispose();
            latest = kept;
        }
        // Runs on the reader's thread; the atomic increment lets exactly one frame per start write
        // the preview.
        if (Interlocked.Increment(ref frames) == 1)
        {
            _ = WritePreviewAsync();
        }
        // Later frames call this again, which TrySetResult ignores once completed.
        firstFrame?.TrySetResult();
    }

    /// <summary>Writes the first frame where the staff panel says the preview is.</summary>
    private async Task WritePreviewAsync()
    {
        try
        {
            if (await LatestPngAsync() is not { } png)
            {
                return;
            }
            var path = Path.Combine(CortexPaths.Root, "photo-booth-preview.png");
            Directory.CreateDirectory(CortexPaths.Root);
            await File.WriteAllBytesAsync(path, png);
            // The path is published only after the bytes are on disk.
            previewPath = path;
        }
        catch (Exception error)
        {
            log($"[photo-booth] preview write failed error={error.GetType().Name}");
        }
    }

    private async Task<byte[]?> LatestPngAsync()
    {
        SoftwareBitmap? frame;
        lock (frameGate)
        {
            frame = latest is null ? null : SoftwareBitmap.Copy(latest);
        }
        if (frame is null)
        {
            return null;
        }
        using (frame)
        using (var stream = new InMemoryRandomAccessStream())
        {
            var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, stream);
            encoder.SetSoftwareBitmap(frame);
            await encoder.FlushAsync();
            // The buffer is sized from the stream after the encoder has flushed, and read from its
            // start.
            var bytes = new byte[stream.Size];
            stream.Seek(0);
            using var data = new DataReader(stream.GetInputStreamAt(0));
            await data.LoadAsync((uint)stream.Size);
            data.ReadBytes(bytes);
            return bytes;
        }
    }

    private void StartCountdown()
    {
        // Moves counting from 0 to CountdownSeconds only when idle, so a press during a countdown
        // does nothing.
        if (Interlocked.CompareExchange(ref counting, CountdownSeconds, 0) != 0)
        {
            return;
        }
        countdown.Text = CountdownSeconds.ToString();
        countdown.Visibility = Visibility.Visible;
        shoot.IsEnabled = false;
        // Raised every time, because a started countdown always turns Listening off.
        ListeningChanged?.Invoke();
        tick.Start();
    }

    private async void Count()
    {
        // Each tick lowers the count: from 3 the ticks show "2", then "1", and the third tick
        // reaches 0 and takes the photo.
        var left = Interlocked.Decrement(ref counting);
        if (left > 0)
        {
            countdown.Text = left.ToString();
            return;
        }
        tick.Stop();
        countdown.Visibility = Visibility.Collapsed;
        try
        {
            // With no frame kept no photo is shown and the booth simply returns to its camera
            // view.
            if (await LatestPngAsync() is { } png)
            {
                // The photo is kept in shot for ShareShot, and it stops Listening until
                // BackToCamera.
                var taken = shot = new PhotoBoothShot(png, DateTimeOffset.Now);
                var image = new BitmapImage();
                using (var stream = new InMemoryRandomAccessStream())
                {
                    await stream.WriteAsync(png.AsBuffer());
                    stream.Seek(0);
                    await image.SetSourceAsync(stream);
                }
                photo.Source = image;
                photo.Visibility = Visibility.Visible;
                preview.Visibility = Visibility.Collapsed;
                shoot.Visibility = Visibility.Collapsed;
                share.Visibility = again.Visibility = Visibility.Visible;
                Taken?.Invoke(taken);
            }
        }
        catch (Exception error)
        {
            log($"[photo-booth] photo failed error={error.GetType().Name}");
        }
        finally
        {
            // Whatever happened, the shoot button is reset from the camera state and Listening,
            // now free of the countdown, is reported.
            ReflectCamera();
            ListeningChanged?.Invoke();
        }
    }

    /// <summary>The person shares the photo: it goes on the wall as a sheet of its own.</summary>
    private void ShareShot()
    {
        if (shot is not { } taken)
        {
            return;
        }
        try
        {
            // The PNG is added to the wall and that entry shared; the button hides so each photo
            // is shared once, while file errors are only logged and leave it showing.
            wall.Share(wall.Add(taken.Png));
            share.Visibility = Visibility.Collapsed;
            SharedToWall?.Invoke();
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            log($"[photo-booth] share failed error={error.GetType().Name}");
        }
    }

    private void BackToCamera()
    {
        // Clearing the photo and the wall can turn Listening back on, and the event fires only
        // when it did.
        var was = Listening;
        shot = null;
        photo.Source = null;
        photo.Visibility = Visibility.Collapsed;
        preview.Visibility = Visibility.Visible;
        wallShown = false;
        wallView.Visibility = Visibility.Collapsed;
        shoot.Visibility = Visibility.Visible;
        share.Visibility = again.Visibility = Visibility.Collapsed;
        ReflectCamera();
        if (was != Listening)
        {
            ListeningChanged?.Invoke();
        }
    }
}

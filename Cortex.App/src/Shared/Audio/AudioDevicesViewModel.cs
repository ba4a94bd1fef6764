namespace Cortex.App.Shared.Audio;

using System.Windows.Input;
using Cortex.Core.Audio.Devices;

/// <summary>
/// The microphone and speaker panel: what the picker lists for each flow, and a warning line for
/// each part that has nothing to use, the microphone's level while the panel shows, a test tone on the speaker and the
/// way to the system's sound settings. It reads the devices only between Start and Stop.
/// </summary>
public sealed class AudioDevicesViewModel : ObservableObject
{
    public const string NoMicrophone = "No microphone found. Plug one in to talk.";
    public const string NoLevel = "With no microphone there is nothing to hear.";
    public const string NoSpeaker = "No speaker or headphones found.";

    private readonly AudioDevicePicker picker;
    private bool started;
    private bool panelShown;
    private AudioDeviceMenu microphones = AudioDeviceMenu.Empty;
    private AudioDeviceMenu speakers = AudioDeviceMenu.Empty;

    /// <summary>How often the level is read while the panel shows.</summary>
    public static readonly TimeSpan LevelEvery = TimeSpan.FromMilliseconds(100);

    private readonly Func<AudioFlow, string?, double>? peak;
    private readonly Action<Action> marshal;
    private readonly TimeProvider time;
    private ITimer? levelTimer;
    private double level;

    /// <param name="peak">How loud a device is now (0..1), by flow and id; null shows no level.</param>
    /// <param name="testSpeaker">Plays a test tone on the output with this id (null for the default); null offers no test.</param>
    /// <param name="platform">The system's sound settings; null offers no link to them.</param>
    /// <param name="marshal">Runs the level's news on the panel's thread.</param>
    public AudioDevicesViewModel(AudioDevicePicker picker, Func<AudioFlow, string?, double>? peak = null,
        Action<string?>? testSpeaker = null, AudioDevicePlatform? platform = null, Action<Action>? marshal = null,
        TimeProvider? time = null)
    {
        this.picker = picker;
        this.peak = peak;
        this.marshal = marshal ?? (action => action());
        this.time = time ?? TimeProvider.System;
        TestSpeakerCommand = new RelayCommand(() => testSpeaker?.Invoke(speakers.Selected?.Id), () => testSpeaker is not null);
        OpenSoundSettingsCommand = new RelayCommand(() => platform?.OpenSoundSettings(), () => platform is not null);
        ShowsSpeakerTestOffered = testSpeaker is not null;
        SoundSettingsOffered = platform is not null;
    }

    /// <summary>The microphone's warning; null while there is one, or while the panel is not started.</summary>
    public string? MicrophoneNote => started && !microphones.HasDevices ? NoMicrophone : null;

    /// <summary>The level meter's warning, only while the panel shows and has no microphone.</summary>
    public string? LevelNote => started && panelShown && !microphones.HasDevices ? NoLevel : null;

    /// <summary>The speaker's warning; null while there is one, or while the panel is not started.</summary>
    public string? OutputNote => started && !speakers.HasDevices ? NoSpeaker : null;

    /// <summary>The microphones the picker lists, the default's own row first.</summary>
    public IReadOnlyList<AudioDeviceOption> InputOptions => microphones.Options;

    /// <summary>The microphone row the picker marks as chosen.</summary>
    public AudioDeviceOption? InputShown => microphones.Selected;

    public bool HasInputs => microphones.HasDevices;

    /// <summary>Picking a row saves it for the microphone; the default's row (no id) follows the platform's default.</summary>
    public AudioDeviceOption? SelectedInput
    {
        get => microphones.Selected;
        set { if (value is not null) picker.Pick(AudioFlow.Microphone, value.Id, "menu"); }
    }

    /// <summary>The speakers the picker lists, the default's own row first.</summary>
    public IReadOnlyList<AudioDeviceOption> OutputOptions => speakers.Options;

    /// <summary>The speaker row the picker marks as chosen.</summary>
    public AudioDeviceOption? OutputShown => speakers.Selected;

    public bool HasOutputs => speakers.HasDevices;

    public AudioDeviceOption? SelectedOutput
    {
        get => speakers.Selected;
        set { if (value is not null) picker.Pick(AudioFlow.Render, value.Id, "menu"); }
    }

    /// <summary>The level meter shows while the panel does, with a microphone to hear.</summary>
    public bool ShowsLevel => peak is not null && started && panelShown && microphones.HasDevices;

    /// <summary>How loud the microphone is now, 0..1; read while the meter shows.</summary>
    public double Level => level;

    public ICommand TestSpeakerCommand { get; }

    public bool ShowsSpeakerTest => ShowsSpeakerTestOffered && speakers.HasDevices;

    public string TestSpeakerLabel => $"{AudioDeviceText.TestSpeaker} {OutputShown?.Title ?? AudioDeviceText.Speaker}";

    public ICommand OpenSoundSettingsCommand { get; }

    /// <summary>The sound settings are offered beside a warning they can mend.</summary>
    public bool LevelLinkShown => SoundSettingsOffered && LevelNote is not null;

    public bool MicrophoneLinkShown => SoundSettingsOffered && MicrophoneNote is not null;

    private bool ShowsSpeakerTestOffered { get; }

    private bool SoundSettingsOffered { get; }

    /// <summary>Reads the devices now and follows every change until Stop.</summary>
    public void Start()
    {
        if (started) return;
        started = true;
        picker.Picked += OnPicked;
        picker.InUseChanged += Read;
        Read();
    }

    public void Stop()
    {
        if (!started) return;
        started = false;
        picker.Picked -= OnPicked;
        picker.InUseChanged -= Read;
        Meter();
        RaiseAll();
    }

    /// <summary>Whether the panel is on screen, which the level line depends on.</summary>
    public void SetPanelShown(bool shown)
    {
        if (panelShown == shown) return;
        panelShown = shown;
        Meter();
        RaiseAll();
    }

    /// <summary>Reads the level on a timer while the meter shows, and stops when it does not.</summary>
    private void Meter()
    {
        if (ShowsLevel)
        {
            levelTimer ??= time.CreateTimer(_ => marshal(ReadLevel), null, TimeSpan.Zero, LevelEvery);
            return;
        }
        levelTimer?.Dispose();
        levelTimer = null;
        level = 0;
    }

    private void ReadLevel()
    {
        if (!ShowsLevel || peak is null) return;
        level = Math.Clamp(peak(AudioFlow.Microphone, microphones.Selected?.Id), 0, 1);
        Raise(nameof(Level));
    }

    private void OnPicked(AudioFlow flow) => Read();

    private void Read()
    {
        microphones = picker.Read(AudioFlow.Microphone);
        speakers = picker.Read(AudioFlow.Render);
        Meter();
        RaiseAll();
    }
}

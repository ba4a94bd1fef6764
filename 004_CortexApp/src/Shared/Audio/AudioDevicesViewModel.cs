namespace Cortex.App.Shared.Audio;

using Cortex.Core.Audio.Devices;

/// <summary>
/// The microphone and speaker panel: what the picker lists for each flow, and a warning line for
/// each part that has nothing to use. It reads the devices only between Start and Stop.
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

    public AudioDevicesViewModel(AudioDevicePicker picker) => this.picker = picker;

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
        RaiseAll();
    }

    /// <summary>Whether the panel is on screen, which the level line depends on.</summary>
    public void SetPanelShown(bool shown)
    {
        if (panelShown == shown) return;
        panelShown = shown;
        Raise(nameof(LevelNote));
    }

    private void OnPicked(AudioFlow flow) => Read();

    private void Read()
    {
        microphones = picker.Read(AudioFlow.Microphone);
        speakers = picker.Read(AudioFlow.Render);
        RaiseAll();
    }
}

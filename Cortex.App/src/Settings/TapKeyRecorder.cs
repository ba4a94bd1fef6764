using System;
using System.Collections.Generic;
using System.Windows.Input;

using Cortex.App.Shared;
using Cortex.Core.CallKey;

namespace Cortex.App.Settings;

/// <summary>
/// The tap key pair's recorder, read by each platform's pair row. The key itself is
/// caught where each shell listens for one, and comes to it through <see cref="Pressed"/>.
/// </summary>
public sealed class TapKeyRecorder : ObservableObject
{
    private readonly IDesktopControlSettings _settings;
    private readonly Action _bound;
    private TapKey? _recording;
    private BoundKey? _pending;
    private IReadOnlyList<string> _warnings = [];

    public TapKeyRecorder(IDesktopControlSettings settings, Action bound)
    {
        _settings = settings;
        _bound = bound;
        ChangeCallKeyCommand = new RelayCommand(() => Start(TapKey.Listen));
        ChangeDictationKeyCommand = new RelayCommand(() => Start(TapKey.Dictation));
        ChangeDesktopModeKeyCommand = new RelayCommand(() => Start(TapKey.Send));
        CancelCommand = new RelayCommand(Cancel);
        UseAnywayCommand = new RelayCommand(UseAnyway);
        ResetCommand = new RelayCommand(Reset);
    }

    /// <summary>False before the control has started and taken the binding on, so the row stays away.</summary>
    public bool IsAvailable => _settings.TapKeyBinding != null;

    public TapKey? Recording => _recording;

    /// <summary>True from a Change command until the key is taken, cancelled or reset.</summary>
    public bool IsRecording => _recording != null;

    /// <summary>True while a warning is waiting on <see cref="UseAnyway"/>.</summary>
    public bool HasWarnings => _pending != null;

    public bool CanReset => _settings.TapKeysMoved;

    /// <summary>Whether the shell's own window catches the keys while recording, as the settings answered when it began.</summary>
    public bool ShellReadsKeys { get; private set; }

    /// <summary>The warnings, one sentence after another, where a platform's copy holds only one line.</summary>
    public string Warnings => string.Join(" ", _warnings);

    public string Prompt
    {
        get
        {
            if (_recording is not { } role) return "";
            if (_pending is not { } pending)
                return $"Press the key you want for the {TapKeyWarnings.RoleName(role)} key. Esc cancels.";
            return $"{pending.Label} for the {TapKeyWarnings.RoleName(role)} key?";
        }
    }

    public string CallKeyText => Text(TapKey.Listen);
    public string DictationKeyText => Text(TapKey.Dictation);
    public string DesktopModeKeyText => Text(TapKey.Send);

    public ICommand ChangeCallKeyCommand { get; }
    public ICommand ChangeDictationKeyCommand { get; }
    public ICommand ChangeDesktopModeKeyCommand { get; }
    public ICommand CancelCommand { get; }
    public ICommand UseAnywayCommand { get; }
    public ICommand ResetCommand { get; }

    public void Start(TapKey role)
    {
        // Until a binding exists, starting does nothing, so Pressed never sees a recording without
        // a binding.
        if (!IsAvailable) return;
        _recording = role;
        _pending = null;
        _warnings = [];
        // Hands Pressed to the settings as the key sink. Stop passes null to unhook it, and every
        // path out of recording goes through Stop.
        ShellReadsKeys = _settings.RecordingTapKey(Pressed);
        RaiseAll();
    }

    public void Cancel()
    {
        if (_recording == null) return;
        Stop();
        RaiseAll();
    }

    private void Stop()
    {
        _recording = null;
        _pending = null;
        _warnings = [];
        _settings.RecordingTapKey(null);
        ShellReadsKeys = false;
    }

    /// <summary>
    /// Esc, or the key the role already has, abandons; a key that raises warnings waits
    /// on <see cref="UseAnyway"/> before it is taken.
    /// </summary>
    public void Pressed(BoundKey key)
    {
        if (_recording is not { } role) return;
        if (_settings.TapKeyBinding is not { } binding) return;
        // Escape, or the key the role already has, ends recording without binding or calling
        // _bound.
        if (key.IsEscape || binding.KeyOf(role).IsSameKey(key))
        {
            Cancel();
            return;
        }
        var warnings = _settings.TapKeyWarnings(role, key);
        if (warnings.Count == 0)
        {
            Bind(role, key);
            return;
        }
        // Recording stays on, so another key press replaces the pending key and its warnings.
        _pending = key;
        _warnings = warnings;
        RaiseAll();
    }

    public void UseAnyway()
    {
        // Does nothing unless a key is pending, so a stray command can't bind anything.
        if (_recording is { } role && _pending is { } pending) Bind(role, pending);
    }

    public void Reset()
    {
        // Reset during recording unhooks the key sink first, so the reset keys aren't overwritten
        // by a late press.
        if (_recording != null) Stop();
        _settings.ResetTapKeys();
        RaiseAll();
        _bound();
    }

    private void Bind(TapKey role, BoundKey key)
    {
        // Stop clears the recording state before the binding changes. This means RaiseAll shows
        // the new label, not "Press a key…".
        Stop();
        _settings.ChooseTapKey(role, key);
        RaiseAll();
        _bound();
    }

    private string Text(TapKey role) =>
        _recording == role && _pending == null ? "Press a key…" : _settings.TapKeyBinding?.KeyOf(role).Label ?? "";
}

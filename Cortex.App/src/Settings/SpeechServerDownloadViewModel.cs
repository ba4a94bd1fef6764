using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Settings;

/// <summary>
/// The speech-server download row for the add-a-model page: a status line, a
/// progress ring, Download, Try again or Update, Download again, and Cancel.
/// </summary>
public sealed class SpeechServerDownloadViewModel : ObservableObject, IDisposable
{
    private readonly SpeechServerDownload download;
    private readonly SpeechServerStore store;
    private readonly Func<bool> signedIn;
    private readonly Action<Action> marshal;
    private readonly Action changed;
    private bool started;

    /// <param name="marshal">
    /// Where the row's change notifications run; inline when not given.
    /// </param>
    public SpeechServerDownloadViewModel(
        SpeechServerDownload download,
        SpeechServerStore store,
        Func<bool>? signedIn = null,
        Action<Action>? marshal = null)
    {
        this.download = download;
        this.store = store;
        // Treated as signed in when no check is given.
        this.signedIn = signedIn ?? (() => true);
        this.marshal = marshal ?? (action => action());
        // The handler is kept in a field so Dispose removes the same delegate it added; a fresh
        // lambda would not be removed.
        changed = () => this.marshal(RaiseAll);
        ActionCommand = new RelayCommand(Act);
        // CanCancel is checked again when the command runs, so a press once switching has begun
        // does nothing.
        CancelCommand = new RelayCommand(() => { if (CanCancel) download.Cancel(); });
        DownloadAgainCommand = new RelayCommand(() =>
        {
            // Redraws at once, whether or not a download began.
            if (CanDownloadAgain) download.DownloadAgainAsync();
            RaiseAll();
        });
    }

    private SpeechServerDownloadState State => download.State;

    /// <summary>The step, so the view can hide the row while idle or waiting to sign in.</summary>
    public SpeechServerDownloadStep Step => State.Step;

    /// <summary>Whether the row is part of the panel at all: only while the installed speech server is the one in use.</summary>
    public bool Shows => store.Source == LocalServerSource.Installed && Step switch
    {
        SpeechServerDownloadStep.Idle => store.Server is null && store.Hardware == SpeechServerHardware.Supported,
        SpeechServerDownloadStep.UpdateAvailable => !store.IsBusy,
        _ => true,
    };

    public string Line => SpeechServerDownloadText.Line(State, signedIn(), Drive(store.Home));
    public Tone Tone => State.Step == SpeechServerDownloadStep.Failed ? Tone.Warning : Tone.Secondary;
    /// <summary>
    /// The glyph follows the tone, so only a failed download shows the warning mark.
    /// </summary>
    public string Glyph => Tone == Tone.Warning ? "\uE7BA" : "\uE946";
    public bool ShowsRing => State.Step is SpeechServerDownloadStep.Downloading or SpeechServerDownloadStep.Switching;
    public bool ShowsGlyph => !ShowsRing;
    /// <summary>
    /// An unknown percent shows as an empty ring.
    /// </summary>
    public double Percent => State.Percent ?? 0;
    public string ProgressName => "Speech server download";

    /// <summary>Download, Try again, or Update by state.</summary>
    public string ActionLabel => Next() switch
    {
        Offer.Download => "Download",
        Offer.TryAgain => "Try again",
        Offer.Update => "Update",
        _ => "",
    };


    /// <summary>Whether there is an action to show at all.</summary>
    public bool HasAction => Next() != Offer.None;

    public System.Windows.Input.ICommand ActionCommand { get; }

    public string ServerLabel => "Server";
    public string ServerValue => SpeechServerDownloadText.Server(
        store.ServerFrom, store.Server?.Version, download.DownloadedVersion);

    /// <summary>Re-downloads the server already installed; only ever on the installed copy, never the bundled one.</summary>
    public bool CanDownloadAgain =>
        store.ServerFrom == "installed" && download.DownloadedVersion is not null && !State.Runs && signedIn();

    public string DownloadAgainLabel => "Download again";
    public System.Windows.Input.ICommand DownloadAgainCommand { get; }

    /// <summary>Cancel, shown while the fetch is running and never once the new server is being switched on.</summary>
    public bool CanCancel => State.Runs && State.Step != SpeechServerDownloadStep.Switching;
    public string CancelLabel => "Cancel";
    public System.Windows.Input.ICommand CancelCommand { get; }

    private enum Offer { None, Download, TryAgain, Update }

    /// <summary>The one action there is for the current state; none while it is not worth showing.</summary>
    private Offer Next() => State.Step switch
    {
        SpeechServerDownloadStep.NotInstalled => Offer.Download,
        SpeechServerDownloadStep.Failed => Offer.TryAgain,
        SpeechServerDownloadStep.UpdateAvailable => Offer.Update,
        SpeechServerDownloadStep.Idle when store.Server is null && signedIn() => Offer.Download,
        _ => Offer.None,
    };

    private void Act()
    {
        if (HasAction) download.DownloadAsync();
        RaiseAll();
    }

    /// <summary>Subscribes to the download and the store; a second call does nothing.</summary>
    public void Start()
    {
        // Without this guard a second Start would subscribe again and raise each change twice.
        if (started) { return; }
        started = true;
        download.Changed += changed;
        store.Changed += changed;
        RaiseAll();
    }

    /// <summary>Unsubscribes, so a hidden panel stops receiving download progress.</summary>
    public void Dispose()
    {
        // Dispose before Start does nothing; after Dispose, Start can subscribe again.
        if (!started) { return; }
        started = false;
        download.Changed -= changed;
        store.Changed -= changed;
    }

    /// <summary>The drive a folder sits on, such as "C:"; the folder itself when it has no root.</summary>
    private static string Drive(string home)
    {
        // Example: "C:\Speech" gives root "C:\", trimmed to "C:". A relative folder has an empty
        // root, so the folder itself is shown.
        string root = System.IO.Path.GetPathRoot(home) ?? home;
        string trimmed = root.TrimEnd('\\', '/');
        return trimmed.Length > 0 ? trimmed : home;
    }
}

using Cortex.App.Call;
using Cortex.Core.Sessions.Notetake;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// Follows the live-audio sample meeting a tour records and turns its progress into tour events.
/// </summary>
public sealed class ModeTourLiveAudio
{
    /// <summary>
    /// How many pending tour events to send per call.
    /// </summary>
    private const int MostAtOnce = 8;
    /// <summary>
    /// How many lines the meeting needs before its turns count as separated.
    /// </summary>
    private const int LinesForTurns = 2;
    public string? MeetingId { get; private set; }

    /// <summary>True while the tour itself is stopping the meeting.</summary>
    public bool Stopping { get; set; }

    /// <summary>Raised when the meeting starts recording.</summary>
    public event Action? RecordingBegan;

    private readonly ModeTourStore _tour;
    private readonly ModeTourIdle _idle;
    private readonly Action<string> _log;
    private bool _recording;
    private bool _stoppedByVoice;
    private bool _sampleDone;
    private bool _halfway;
    private bool _asking;
    private bool _turnGiven;
    private bool _visitorsTurn;
    private int _youLines;
    private bool _ending;
    private bool _pageOpened;
    private LocalMeetingStatus? _kept;
    private int _lines;
    private int _words;
    /// <summary>
    /// Starting at -1 means a question with serial 0 still counts as new.
    /// </summary>
    private int _answered = -1;
    private static readonly HashSet<string> NextCues = new(StringComparer.Ordinal)
    {
        "next", "next please", "go next", "next step", "okay next", "ok next", "continue",
        "go on", "keep going", "see the notes", "show the notes", "show me the notes"
    };

    public ModeTourLiveAudio(ModeTourStore store, ModeTourIdle idle, Action<string> log)
    {
        _tour = store;
        _idle = idle;
        _log = log;
    }

    /// <summary>True when the current tour records a meeting.</summary>
    private bool Mine => ModeTours.RecordsMeeting(_tour.Tour?.Id);

    /// <summary>True while our meeting is recording.</summary>
    public bool Recording => Mine && _recording;

    /// <summary>True once this tour's sample has read its whole script.</summary>
    public bool SampleOver => Mine && _sampleDone;

    /// <summary>True while the sample plays on its own, or while the ended meeting is finalising.</summary>
    public bool Working => Mine && (_recording && !_sampleDone && !_visitorsTurn
        || _ending && _kept == LocalMeetingStatus.Finalising);

    /// <summary>The page opens once, after the meeting ended, when it is finalising or kept.</summary>
    public bool WantsPage => Mine && _ending && !_recording && !_pageOpened && _kept is LocalMeetingStatus.Finalising or LocalMeetingStatus.Kept;

    /// <summary>The live state moved. Tracks our meeting starting and stopping, counts its lines
    /// and words, and reports questions heard and answered. A stop the tour did not ask for ends
    /// the tour, either as the person's own stop or as a dropped recording.</summary>
    public void Changed(NotetakeState state, bool hasSession, string? meetingId, CallEndSource? asked = null)
    {
        if (!Mine) return;
        // A report without a meeting id, or any report before ours is known, is not filtered out
        // here.
        if (MeetingId != null && meetingId != null && meetingId != MeetingId) return; // another meeting started while ours ran on
        var active = hasSession && state.IsActive;
        if (active && meetingId != null) MeetingId = meetingId;
        if (active && state.StoppedByVoice) _stoppedByVoice = true;
        if (active && !_recording)
        {
            _recording = true;
            _log("[tour] meeting recording");
            RecordingBegan?.Invoke();
        }
        else if (!active && _recording)
        {
            _recording = false;
            _log($"[tour] meeting stopped by_tour={(Stopping ? 1 : 0)}");
            // A voice stop takes precedence over the reported source. A button stop, or a stop
            // with no known source, falls through to RecordingDropped.
            if (!Stopping && (_stoppedByVoice ? CallEndSource.Voice : asked) is { } stopped and not CallEndSource.Button)
            {
                _tour.PersonEnded(stopped);
                // Returning here skips the line counts and CatchUp for this update.
                return;
            }
            if (!Stopping)
            {
                _tour.Handle(ModeTourEvent.RecordingDropped);
                return;
            }
        }
        // Lines from speaker 0 are counted as the person's own, which is what YouSpoke waits for.
        _youLines = state.Segments.Count(segment => segment.Speaker == 0);
        // A null separator array splits on any whitespace, so "hi  there you" counts as 3 words.
        var words = state.Segments.Sum(segment => segment.Text.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries).Length);
        // Only growth in lines or words is passed on to the idle tracker as voice. If either
        // grows, both counts are overwritten.
        if (state.Segments.Count > _lines || words > _words)
        {
            _lines = state.Segments.Count;
            _words = words;
            _idle.Voice();
        }
        CatchUp();
        // Each question serial is reported once, and only after the agent's reply text has
        // arrived.
        if (state.HeardQuestion is { } heard && heard.Serial != _answered && state.AgentText.Length > 0)
        {
            _answered = heard.Serial;
            // Only this exact reply, the meeting's fixed failure text, is reported as unanswered. Any
            // other reply is reported as answered.
            _tour.Handle(state.AgentText == "Couldn't answer that on this PC."
                ? ModeTourEvent.AskUnanswered
                : ModeTourEvent.MeetingAnswered);
        }
        // && binds tighter than ||, so either an open ask window or an unreported question makes
        // this busy.
        var busy = state.AskWindow != null || state.HeardQuestion is { } pending && pending.Serial != _answered;
        // Hearing is only called when the busy state flips.
        if (busy == _asking) return;
        _asking = busy;
        _tour.Hearing(_asking); // up while an answer comes back, and while one runs unheard
    }

    /// <summary>The sample's script ran its last beat.</summary>
    public void SampleFinished(bool skipped = false)
    {
        if (!Mine || _sampleDone) return;
        _sampleDone = true;
        _log(skipped ? "[tour] sample skipped" : "[tour] sample finished");
        CatchUp();
    }

    /// <summary>The sample's halfway mark passed.</summary>
    public void SampleHalfway()
    {
        if (!Mine || _halfway) return;
        _halfway = true;
        _log("[tour] sample halfway");
        CatchUp();
    }

    /// <summary>The sample paused for the visitor's turn.</summary>
    public void SamplePaused()
    {
        if (!Mine || _turnGiven) return;
        // _turnGiven stays set after TurnOver, so the pause is only signalled once per visit.
        _turnGiven = _visitorsTurn = true;
        _log("[tour] sample paused for the visitor");
        CatchUp();
    }

    /// <summary>The visitor's turn has ended.</summary>
    public void TurnOver()
    {
        if (!Mine) return;
        _visitorsTurn = false;
    }

    /// <summary>Whether what was said is a cue to move on.</summary>
    public static bool SaysNext(string said)
    {
        // Lowercases the text and turns every non-letter, non-digit character into a space. Runs
        // of spaces are then collapsed, so "OK, next!" matches "ok next".
        var cue = new string(said.ToLowerInvariant().Select(c => char.IsLetterOrDigit(c) ? c : ' ').ToArray());
        return NextCues.Contains(string.Join(' ', cue.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
    }

    /// <summary>The tour asked the meeting to end.</summary>
    public void EndRequested()
    {
        if (!Mine || _ending) return;
        // Setting Stopping makes the coming stop count as the tour's own, not as the person ending
        // the recording.
        _ending = Stopping = true;
        _log("[tour] meeting ending");
    }

    /// <summary>The meeting's settled outcome, however it is discovered.</summary>
    public void Kept(LocalMeetingStatus? status)
    {
        // A repeated status does not trigger another CatchUp.
        if (!Mine || _kept == status) return;
        _kept = status;
        CatchUp();
    }

    /// <summary>The hand-off to the meeting page happened.</summary>
    public void PageOpened()
    {
        _pageOpened = true;
        _log("[tour] meeting page opened");
    }

    /// <summary>Sends the events the tour awaits for as long as the meeting has already
    /// reached them, up to a bounded number per call.</summary>
    public void CatchUp()
    {
        if (!Mine) return;
        // The cap stops the loop if Handle leaves the same event awaited.
        for (var sent = 0; sent < MostAtOnce && _tour.Awaits is { } next && Reached(next); sent++)
            _tour.Handle(next);
    }

    /// <summary>Whether the meeting has reached the phase a pending event was waiting for.</summary>
    private bool Reached(ModeTourEvent state) => state switch
    {
        ModeTourEvent.RecordingStarted => _recording,
        ModeTourEvent.TurnsSeparated => _tour.Tour?.Id == "live-audio-podcast"
            ? _recording && (_halfway || _sampleDone)
            : _recording && (_lines >= LinesForTurns || _sampleDone || _turnGiven),
        ModeTourEvent.SamplePaused => _turnGiven || _sampleDone,
        ModeTourEvent.YouSpoke => _youLines > 0,
        ModeTourEvent.SampleEnded => _sampleDone,
        ModeTourEvent.NotesWritten => _ending && _kept is LocalMeetingStatus.Kept or LocalMeetingStatus.NoAudioCaptured,
        _ => false
    };

    /// <summary>The tour ended. A later visit starts with none of the last one's state.</summary>
    public void Reset()
    {
        _recording = _stoppedByVoice = _sampleDone = _halfway = _asking = _turnGiven = _visitorsTurn = _ending = _pageOpened = false;
        _youLines = _lines = _words = 0;
        _kept = null;
        _answered = -1;
        MeetingId = null;
        Stopping = false;
    }
}

/*
 * Runs one interview on the client: a chat message requests it, incoming questions or a plan
 * trigger sending the interview id over the WebSocket, and then microphone and system audio are
 * captured and streamed as binary chunks tagged 0x00 and 0x01. Status goes from Idle to Waiting to
 * Ready to Listening, with Paused and Error beside them; the background audio start rechecks
 * Status, so a stop or pause made meanwhile wins. Disconnects pause the interview, and later
 * session events resume audio or resend the id and active toggles. Stopping resets local state at
 * once and asks the server to end the interview.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Microsoft.UI.Dispatching;
using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.ViewModels;

public class InterviewViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly WebSocketService _ws;
    private readonly MeldelixAPIService _api;
    private readonly AudioCaptureService _audio;
    /// <summary>
    /// Optional; when null, manual mode starts off and changes to it are not stored.
    /// </summary>
    private readonly DatabaseService? _db;

    private InterviewStatus _status = InterviewStatus.Idle;
    private string _interviewId = "";
    private bool _audioUnavailable;
    private bool _microphoneFallbackActive;
    private bool _disconnectedDuringInterview;
    private bool _followUpsEnabled;
    private bool _englishAssessmentEnabled;
    private bool _manualMode;
    private string? _errorMessage;
    /// <summary>
    /// Set only when a disconnect caused the pause, so session events restart the interview after a
    /// reconnect but leave alone a pause the user chose.
    /// </summary>
    private bool _pausedByDisconnect;
    private bool _showStopDialog;
    /// <summary>
    /// Each holds a closure that detaches one handler attached by StartForwardingAudioToWebSocket;
    /// all four are null while nothing is forwarded, so a repeated StopForwardingAudio call
    /// detaches nothing twice.
    /// </summary>
    private Action? _unsubscribeMic;
    private Action? _unsubscribeSystem;
    private Action? _unsubscribeVadStart;
    private Action? _unsubscribeVadStop;
    /// <summary>
    /// Running totals of chunks handed to the socket in the current forwarding session; reset only
    /// when forwarding starts, and used to thin out log lines.
    /// </summary>
    private int _micSendCount;
    private int _systemSendCount;

    public ObservableCollection<InterviewQuestion> Questions { get; } = new();
    /// <summary>
    /// The auto-property raises no change event, so HandleInterviewQuestions, NextQuestion and
    /// PreviousQuestion raise it by name after changing it.
    /// </summary>
    public int ActiveQuestionIndex { get; private set; }

    private int _activePlanTopicIndex;
    public int ActivePlanTopicIndex
    {
        get => _activePlanTopicIndex;
        set { _activePlanTopicIndex = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Replaced as a whole rather than changed in place, and each replacement is followed by an
    /// explicit change notification.
    /// </summary>
    public List<InterviewPlanTopic> InterviewPlan { get; private set; } = [];

    public InterviewStatus Status
    {
        get => _status;
        private set { _status = value; OnPropertyChanged(); }
    }

    public string InterviewId
    {
        get => _interviewId;
        set { _interviewId = value; OnPropertyChanged(); }
    }

    public bool AudioUnavailable
    {
        get => _audioUnavailable;
        private set { _audioUnavailable = value; OnPropertyChanged(); }
    }

    public bool MicrophoneFallbackActive
    {
        get => _microphoneFallbackActive;
        private set { _microphoneFallbackActive = value; OnPropertyChanged(); }
    }

    public bool DisconnectedDuringInterview
    {
        get => _disconnectedDuringInterview;
        private set { _disconnectedDuringInterview = value; OnPropertyChanged(); }
    }

    public string? ErrorMessage
    {
        get => _errorMessage;
        private set { _errorMessage = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Only these two properties are set; capture and forwarding are left as they are.
    /// </summary>
    public void ReportError(string message)
    {
        ErrorMessage = message;
        Status = InterviewStatus.Error;
    }

    /// <summary>
    /// Both this toggle and English assessment also notify IsAssessmentMode and ManualModeActive,
    /// because those getters are computed from them.
    /// </summary>
    public bool FollowUpsEnabled
    {
        get => _followUpsEnabled;
        set { _followUpsEnabled = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsAssessmentMode)); OnPropertyChanged(nameof(ManualModeActive)); }
    }

    public bool EnglishAssessmentEnabled
    {
        get => _englishAssessmentEnabled;
        set { _englishAssessmentEnabled = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsAssessmentMode)); OnPropertyChanged(nameof(ManualModeActive)); }
    }

    public bool ManualMode
    {
        get => _manualMode;
        set
        {
            _manualMode = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(ManualModeActive));
            // Each change is written as the string true or false under the same key the
            // constructor reads.
            _db?.SetSetting("manual_mode_enabled", value ? "true" : "false");
        }
    }

    /// <summary>
    /// Example: follow-ups on and English assessment off gives true; turning English assessment on
    /// makes it false whatever follow-ups is.
    /// </summary>
    public bool IsAssessmentMode =>
        FollowUpsEnabled && !EnglishAssessmentEnabled;

    /// <summary>
    /// Manual mode takes effect only in assessment mode: with ManualMode true but follow-ups off
    /// this is false, VAD stops are sent as usual and SendManualStop does nothing.
    /// </summary>
    public bool ManualModeActive => ManualMode && IsAssessmentMode;

    public bool ShowStopDialog
    {
        get => _showStopDialog;
        set { _showStopDialog = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Receives the text request that starts an interview; when unassigned, StartInterviewWithId
    /// still sets Status to Waiting but sends nothing.
    /// </summary>
    public Action<string>? ChatSubmitHandler { get; set; }

    public InterviewViewModel(MeldelixAPIService api, WebSocketService ws, AudioCaptureService audio, DatabaseService? db = null)
    {
        _api = api;
        _ws = ws;
        _audio = audio;
        _db = db;
        // Reads the stored flag straight into the field so loading does not write the setting
        // back; any value other than true, or no database, means off.
        _manualMode = db?.GetSetting("manual_mode_enabled") == "true";
        // These handlers are attached once here and never detached.
        SubscribeToWebSocket();
    }

    private void SubscribeToWebSocket()
    {
        // Acts only if a disconnect caused the pause. A non-null interview id from the server
        // means it still has the interview, so only local audio restarts; otherwise a locally held
        // id is sent again with the toggles; with neither, the state stays Paused.
        _ws.SessionResumed += (sessionId, interviewId) =>
        {
            if (Status != InterviewStatus.Paused || !_pausedByDisconnect) return;
            _pausedByDisconnect = false;
            DisconnectedDuringInterview = false;

            if (interviewId != null)
            {
                Console.WriteLine("[Interview] Session resumed with active interview — auto-resuming");
                ResumeInterview();
            }
            else if (!string.IsNullOrEmpty(InterviewId))
            {
                Console.WriteLine("[Interview] Session resumed but server lost interview — re-sending interview_id");
                _ = RestartInterviewOnServerAsync();
            }
        };

        // A fresh session holds no interview, so the id is resent whenever a disconnect had paused
        // one; unlike SessionResumed, Status is not checked here.
        _ws.SessionFresh += () =>
        {
            if (!_pausedByDisconnect) return;
            _pausedByDisconnect = false;
            DisconnectedDuringInterview = false;

            if (!string.IsNullOrEmpty(InterviewId))
            {
                Console.WriteLine("[Interview] Fresh session after disconnect — re-sending interview_id");
                _ = RestartInterviewOnServerAsync();
            }
        };

        // On the server's confirmation, forwarding and capture stop and the interview data is
        // cleared; after StopInterview most of this state is already reset.
        _ws.EndInterviewAck += () =>
        {
            Console.WriteLine("[Interview] End interview ack");
            StopForwardingAudio();
            _audio.StopCapture();
            Status = InterviewStatus.Idle;
            FollowUpsEnabled = false;
            Questions.Clear();
            InterviewPlan = [];
            ActivePlanTopicIndex = 0;
            OnPropertyChanged(nameof(InterviewPlan));
            InterviewId = "";
        };

        // Answers the server's request with the current question text; with an empty list no reply
        // is sent.
        _ws.ActiveQuestionRequested += () =>
        {
            if (ActiveQuestionIndex < Questions.Count)
            {
                var q = Questions[ActiveQuestionIndex].Question;
                _ = _ws.SendCommandAsync("active_question", new { active_question = q });
            }
        };

        // Only Ready and Listening count as an active interview; a disconnect while Waiting or
        // Paused changes nothing. Moving from Ready to Paused also makes a StartAudioPipelineAsync
        // still in progress stop its capture.
        _ws.Disconnected += () =>
        {
            if (Status == InterviewStatus.Listening || Status == InterviewStatus.Ready)
            {
                Console.WriteLine("[Interview] Disconnected during interview — pausing");
                DisconnectedDuringInterview = true;
                _pausedByDisconnect = true;
                StopForwardingAudio();
                _audio.StopCapture();
                Status = InterviewStatus.Paused;
            }
        };
    }

    /// <summary>
    /// Each dictionary key is a category whose value must be a JSON array of objects; other values
    /// are skipped. Example: technical mapped to one item with question A and justification B plus
    /// one item with only a justification yields one question, technical/A/B, since items without
    /// question text are dropped and a missing justification becomes empty.
    /// </summary>
    public void HandleInterviewQuestions(Dictionary<string, object?> raw)
    {
        Questions.Clear();
        foreach (var (key, value) in raw)
        {
            if (value is JsonElement el && el.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in el.EnumerateArray())
                {
                    // GetString accepts only string or null values; any other kind throws out of
                    // this method.
                    var q = item.TryGetProperty("question", out var qEl) ? qEl.GetString() ?? "" : "";
                    var j = item.TryGetProperty("justification", out var jEl) ? jEl.GetString() ?? "" : "";
                    if (!string.IsNullOrEmpty(q))
                        Questions.Add(new InterviewQuestion(key, q, j));
                }
            }
        }
        ActiveQuestionIndex = 0;
        OnPropertyChanged(nameof(ActiveQuestionIndex));

        // Questions and plan can arrive in either order; the first to arrive while Waiting starts
        // capture, which sets Ready, so the second does not start it again.
        if (Status == InterviewStatus.Waiting)
            BeginAudioCapture();
    }

    public void HandleInterviewPlan(Dictionary<string, object?> raw)
    {
        InterviewPlan = InterviewPlanTopic.Parse(raw);
        ActivePlanTopicIndex = 0;
        OnPropertyChanged(nameof(InterviewPlan));

        if (Status == InterviewStatus.Waiting)
            BeginAudioCapture();
    }

    /// <summary>
    /// Requests an interview for the trimmed id through a chat message; a blank id does nothing.
    /// Status becomes Waiting at once, and audio starts later, when questions or a plan arrive.
    /// </summary>
    public void StartInterviewWithId()
    {
        var id = InterviewId.Trim();
        if (string.IsNullOrEmpty(id)) return;

        if (!_ws.IsSessionReady)
        {
            Status = InterviewStatus.Waiting;
            // One-shot handler: it removes itself on the first fresh session and sends the request
            // only if the state is still Waiting on the same trimmed id, so a stop or an id change
            // before then drops it. Only SessionFresh is watched, not SessionResumed.
            Action? handler = null;
            handler = () =>
            {
                _ws.SessionFresh -= handler!;
                if (Status == InterviewStatus.Waiting && InterviewId.Trim() == id)
                {
                    Status = InterviewStatus.Waiting;
                    ChatSubmitHandler?.Invoke($"I want to start interview with id {id}");
                }
            };
            _ws.SessionFresh += handler;
        }
        else
        {
            Status = InterviewStatus.Waiting;
            ChatSubmitHandler?.Invoke($"I want to start interview with id {id}");
        }
    }

    /// <summary>
    /// Ready is set synchronously, before the background task runs. Audio starts only after
    /// interview_id was sent without error. If that send fails, the state becomes Error and no
    /// capture starts, unless a stop or pause has already moved it out of Ready.
    /// </summary>
    private void BeginAudioCapture()
    {
        Status = InterviewStatus.Ready;
        Console.WriteLine($"[Interview] BeginAudioCapture for interview {InterviewId}");

        _ = Task.Run(async () =>
        {
            try
            {
                // InterviewId is read when the send runs, not when BeginAudioCapture was called.
                await _ws.SendCommandAsync("interview_id", new { interview_id = InterviewId });
                Console.WriteLine($"[Interview] Sent interview_id: {InterviewId}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[Interview] Failed to send interview_id: {ex.Message}");
                if (Status != InterviewStatus.Ready) return;
                ErrorMessage = $"Could not start interview: {ex.Message}";
                Status = InterviewStatus.Error;
                return;
            }

            await StartAudioPipelineAsync();
        });
    }

    /// <summary>
    /// Microphone and system audio are started independently, and one failing does not stop the
    /// other. If both fail, AudioUnavailable is set. If only the mic works,
    /// MicrophoneFallbackActive is set. Listening is entered in every case, even with no audio,
    /// unless a stop, pause or disconnect moved the state out of Ready while capture started.
    /// </summary>
    private async Task StartAudioPipelineAsync()
    {
        var micOk = false;
        try
        {
            await _audio.StartMicrophoneCaptureAsync();
            Console.WriteLine("[Interview] Microphone capture started (interviewer stream 0x00)");
            micOk = true;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[Interview] Microphone capture failed: {ex.Message}");
        }

        var systemOk = false;
        try
        {
            await _audio.StartCaptureAsync(AudioCaptureMode.Vad);
            Console.WriteLine("[Interview] System audio capture started (candidate stream 0x01)");
            systemOk = true;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[Interview] System audio capture failed: {ex.Message} — mic-only mode");
        }

        // The stop or pause wins: the capture started meanwhile is stopped as it would have been,
        // and nothing is forwarded.
        if (Status != InterviewStatus.Ready)
        {
            _audio.StopCapture();
            return;
        }

        // Example: the mic starts and system audio throws gives AudioUnavailable false,
        // MicrophoneFallbackActive true and no error message; both failing gives true, false and
        // the sound-settings message.
        AudioUnavailable = !micOk && !systemOk;
        MicrophoneFallbackActive = micOk && !systemOk;
        ErrorMessage = AudioUnavailable ? "Could not capture audio. Check sound settings." : null;
        Status = InterviewStatus.Listening;
        StartForwardingAudioToWebSocket();
    }

    /// <summary>
    /// Detaches any earlier handlers first, so a resume or restart never attaches a second set,
    /// which would send every chunk twice. Each chunk is sent on its own pool task, so the audio
    /// event returns without waiting for the socket.
    /// </summary>
    private void StartForwardingAudioToWebSocket()
    {
        StopForwardingAudio();
        _micSendCount = 0;
        _systemSendCount = 0;
        Console.WriteLine("[Interview] Starting dual audio forwarding (mic=0x00, system=0x01)");

        void OnMic(byte[] wavData)
        {
            _micSendCount++;
            // Logs chunks 1, 2 and 3, then every hundredth: 100, 200 and so on; the system handler
            // below uses the same rule.
            if (_micSendCount <= 3 || _micSendCount % 100 == 0)
                Console.WriteLine($"[Interview] Mic chunk #{_micSendCount} ({wavData.Length} bytes, flag=0x00)");

            _ = Task.Run(async () =>
            {
                // Send failures are swallowed; one is logged only when the counter, read when the
                // failure is caught, is one more than a multiple of 100, such as 1 or 101.
                try { await _ws.SendBinaryAsync(wavData, 0x00); }
                catch (Exception ex) { if (_micSendCount % 100 == 1) Console.WriteLine($"[Interview] mic SendBinaryAsync failed: {ex.Message}"); }
            });
        }

        void OnSystem(byte[] wavData)
        {
            _systemSendCount++;
            if (_systemSendCount <= 3 || _systemSendCount % 100 == 0)
                Console.WriteLine($"[Interview] System chunk #{_systemSendCount} ({wavData.Length} bytes, flag=0x01)");

            _ = Task.Run(async () =>
            {
                try { await _ws.SendBinaryAsync(wavData, 0x01); }
                catch (Exception ex) { if (_systemSendCount % 100 == 1) Console.WriteLine($"[Interview] system SendBinaryAsync failed: {ex.Message}"); }
            });
        }

        // Storing the removals as closures lets StopForwardingAudio detach these local functions
        // from outside this method.
        _audio.MicAudioDetected += OnMic;
        _audio.SpeechDetected += OnSystem;
        _unsubscribeMic = () => _audio.MicAudioDetected -= OnMic;
        _unsubscribeSystem = () => _audio.SpeechDetected -= OnSystem;

        void OnVadStart()
        {
            Console.WriteLine("[Interview] VAD: candidate speech started");
            _ = Task.Run(async () =>
            {
                try { await _ws.SendCandidateSpeechStartAsync(); }
                catch (Exception ex) { Console.WriteLine($"[Interview] VAD speech start failed: {ex.Message}"); }
            });
        }

        void OnVadStop(long epochMs)
        {
            // Checked on every stop event, so switching manual mode mid-interview takes effect at
            // once: the automatic stop is only counted, leaving the stop to SendManualStop, while
            // speech starts are still forwarded.
            if (ManualModeActive)
            {
                Console.WriteLine($"[Interview] manual: VAD stop suppressed at={epochMs}");
                VadStopSuppressedCount++;
                return;
            }
            Console.WriteLine($"[Interview] VAD: candidate speech stopped at {epochMs}");
            _ = Task.Run(async () =>
            {
                try { await _ws.SendCandidateSpeechStopAsync(epochMs); }
                catch (Exception ex) { Console.WriteLine($"[Interview] VAD speech stop failed: {ex.Message}"); }
            });
        }

        _audio.CandidateSpeechStarted += OnVadStart;
        _audio.CandidateSpeechStopped += OnVadStop;
        _unsubscribeVadStart = () => _audio.CandidateSpeechStarted -= OnVadStart;
        _unsubscribeVadStop = () => _audio.CandidateSpeechStopped -= OnVadStop;
    }

    /// <summary>
    /// Runs each stored closure and clears it, so calling this again, or before forwarding ever
    /// started, detaches nothing. Capture keeps running; callers stop it separately with
    /// StopCapture.
    /// </summary>
    private void StopForwardingAudio()
    {
        _unsubscribeMic?.Invoke();
        _unsubscribeSystem?.Invoke();
        _unsubscribeVadStart?.Invoke();
        _unsubscribeVadStop?.Invoke();
        _unsubscribeMic = null;
        _unsubscribeSystem = null;
        _unsubscribeVadStart = null;
        _unsubscribeVadStop = null;
        if (_micSendCount > 0 || _systemSendCount > 0)
            Console.WriteLine($"[Interview] Stopped audio forwarding (mic={_micSendCount}, system={_systemSendCount} chunks)");
    }

    /// <summary>
    /// Only raises the confirmation flag while Listening; the choice then goes to StopInterview or
    /// PauseInterview, and both hide it again.
    /// </summary>
    public void RequestStop()
    {
        if (Status != InterviewStatus.Listening) return;
        ShowStopDialog = true;
    }

    /// <summary>
    /// A pause made here leaves _pausedByDisconnect false, so reconnect events do not resume it;
    /// the dialog is hidden even when the state is not Listening.
    /// </summary>
    public void PauseInterview()
    {
        ShowStopDialog = false;
        if (Status != InterviewStatus.Listening) return;
        StopForwardingAudio();
        _audio.StopCapture();
        Status = InterviewStatus.Paused;
    }

    /// <summary>
    /// Restarts only local capture and forwarding, without resending the interview id; going
    /// through Ready lets a stop made during startup cancel it.
    /// </summary>
    public void ResumeInterview()
    {
        if (Status != InterviewStatus.Paused) return;
        Status = InterviewStatus.Ready;
        _ = StartAudioPipelineAsync();
    }

    /// <summary>
    /// Sets Ready, resends the id and then each toggle that is on, and only then starts audio. On a
    /// send failure it returns to Paused with DisconnectedDuringInterview set, but
    /// _pausedByDisconnect stays false, so later session events leave it paused.
    /// </summary>
    private async Task RestartInterviewOnServerAsync()
    {
        if (string.IsNullOrEmpty(InterviewId)) return;
        Status = InterviewStatus.Ready;
        try
        {
            await _ws.SendCommandAsync("interview_id", new { interview_id = InterviewId });
            if (FollowUpsEnabled)
                await _ws.SendCommandAsync("set_follow_ups", new { follow_ups_enabled = true });
            if (EnglishAssessmentEnabled)
                await _ws.SendCommandAsync("set_english_assessment", new { english_assessment = true });
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[Interview] Failed to re-send interview_id: {ex.Message}");
            DisconnectedDuringInterview = true;
            Status = InterviewStatus.Paused;
            return;
        }
        await StartAudioPipelineAsync();
    }

    /// <summary>
    /// Resets local state right away without waiting for the server; the end_interview send is not
    /// awaited, and the EndInterviewAck handler clears state again when the reply comes. It also
    /// resets the completion state and the panel dismissal flag held on App.
    /// </summary>
    public void StopInterview()
    {
        ShowStopDialog = false;
        StopForwardingAudio();
        _audio.StopCapture();
        _ = _ws.SendCommandAsync("end_interview", null);
        Status = InterviewStatus.Idle;
        Questions.Clear();
        InterviewPlan = [];
        ActivePlanTopicIndex = 0;
        OnPropertyChanged(nameof(InterviewPlan));
        InterviewId = "";
        AudioUnavailable = false;
        MicrophoneFallbackActive = false;
        FollowUpsEnabled = false;
        EnglishAssessmentEnabled = false;
        ErrorMessage = null;
        ActiveQuestionIndex = 0;
        TorvoDor.App.CompletionVM.Reset();
        TorvoDor.App.PanelManuallyDismissed = false;
    }

    /// <summary>
    /// Starts an interview from a link only when Idle; in any other state the link is ignored. If
    /// the session is not ready, the start waits for the first fresh session and is dropped if by
    /// then the state has left Idle or the id has changed.
    /// </summary>
    public void HandleDeepLink(string interviewId)
    {
        if (Status != InterviewStatus.Idle) return;
        InterviewId = interviewId;

        if (!_ws.IsSessionReady)
        {
            Action? handler = null;
            handler = () =>
            {
                _ws.SessionFresh -= handler!;
                if (Status == InterviewStatus.Idle && InterviewId == interviewId)
                    StartInterviewWithId();
            };
            _ws.SessionFresh += handler;
        }
        else
        {
            StartInterviewWithId();
        }
    }

    /// <summary>
    /// Manual-mode counters: automatic stops held back, and manual stops sent without an exception.
    /// Stopping an interview resets neither.
    /// </summary>
    public int VadStopSuppressedCount { get; internal set; }
    public int ManualStopSentCount { get; internal set; }

    /// <summary>
    /// Runs only the suppression branch of the VAD stop handler: it counts and logs when manual
    /// mode is active, and never sends anything.
    /// </summary>
    internal void SimulateVadStop(long epochMs)
    {
        if (ManualModeActive)
        {
            Console.WriteLine($"[Interview] manual: VAD stop suppressed at={epochMs}");
            VadStopSuppressedCount++;
        }
    }

    /// <summary>
    /// Sends a candidate speech stop stamped with the current UTC time in Unix milliseconds, but
    /// only in manual assessment mode with the socket connected; the counter rises only after a
    /// send that did not throw.
    /// </summary>
    public async Task SendManualStop()
    {
        if (!ManualModeActive)
        {
            Console.WriteLine("[Interview] manual: SendManualStop ignored (manual mode inactive — toggle off or not in Assessment mode)");
            return;
        }
        if (!_ws.IsConnected)
        {
            Console.WriteLine("[Interview] manual: SendManualStop ignored (ws disconnected)");
            return;
        }
        var epochMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        try
        {
            await _ws.SendCandidateSpeechStopAsync(epochMs);
            ManualStopSentCount++;
            Console.WriteLine($"[Interview] manual: sent candidate_speech_stop at={epochMs}");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[Interview] manual: SendCandidateSpeechStopAsync failed: {ex.Message}");
        }
    }

    /// <summary>
    /// The flag flips locally before the send, which runs unawaited, so a failed send leaves the
    /// local flag changed; ToggleEnglishAssessment works the same way.
    /// </summary>
    public void ToggleFollowUps()
    {
        FollowUpsEnabled = !FollowUpsEnabled;
        _ = _ws.SendCommandAsync("set_follow_ups", new { follow_ups_enabled = FollowUpsEnabled });
    }

    public void ToggleEnglishAssessment()
    {
        EnglishAssessmentEnabled = !EnglishAssessmentEnabled;
        _ = _ws.SendCommandAsync("set_english_assessment", new { english_assessment = EnglishAssessmentEnabled });
    }

    /// <summary>
    /// Stops at the last question; with an empty list Count - 1 is -1, so nothing moves. Each move
    /// tells the server the new active question.
    /// </summary>
    public void NextQuestion()
    {
        if (ActiveQuestionIndex < Questions.Count - 1)
        {
            ActiveQuestionIndex++;
            OnPropertyChanged(nameof(ActiveQuestionIndex));
            SendActiveQuestion();
        }
    }

    public void PreviousQuestion()
    {
        if (ActiveQuestionIndex > 0)
        {
            ActiveQuestionIndex--;
            OnPropertyChanged(nameof(ActiveQuestionIndex));
            SendActiveQuestion();
        }
    }

    /// <summary>
    /// Topic moves change only the local cursor; nothing is sent to the server.
    /// </summary>
    public void NextPlanTopic()
    {
        if (ActivePlanTopicIndex < InterviewPlan.Count - 1)
            ActivePlanTopicIndex++;
    }

    public void PreviousPlanTopic()
    {
        if (ActivePlanTopicIndex > 0)
            ActivePlanTopicIndex--;
    }

    /// <summary>
    /// The bounds check also covers an empty list, where index 0 is not below Count.
    /// </summary>
    private void SendActiveQuestion()
    {
        if (ActiveQuestionIndex >= Questions.Count) return;
        var q = Questions[ActiveQuestionIndex].Question;
        _ = _ws.SendCommandAsync("active_question", new { active_question = q });
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
}

/*
 * Drives InterviewViewModel against the stub backend with real WebSocketService, DatabaseService,
 * AudioCaptureService and CompletionViewModel instances. LaunchAsync wires them together.
 * ListeningAsync then connects, starts an interview by id, and waits for Listening plus a new
 * interview_id command at the server. The fixture's server is shared by the whole class, so
 * assertions compare the backend's recorded command and frame counts with baselines taken before
 * each action.
 */
using TorvoDor.Models;
using TorvoDor.Services;
using TorvoDor.ViewModels;

namespace TorvoDor.Tests;

/// <summary>
/// The interview job through InterviewViewModel with the program's real services, joined as
/// App.OnLaunched joins them, against the backend stand-in. Whether capture starts depends on the
/// machine's audio devices; the tests feed the interview's own capture service as its devices do.
/// </summary>
public class InterviewTests(StubFixture stub) : IClassFixture<StubFixture>
{
    /// <summary>
    /// The wired objects that one test needs.
    /// </summary>
    private sealed record Launched(WebSocketService Ws, InterviewViewModel Interview, DatabaseService Db, AudioCaptureService Audio, CompletionViewModel Completion);

    private async Task<Launched> LaunchAsync(DatabaseService? db = null)
    {
        var auth = await stub.SignedInAuthAsync();
        var api = new MeldelixAPIService(stub.Server.BaseUrl, auth);
        // A one-second reconnect delay keeps the dropped-link test short.
        var ws = new WebSocketService { ApiService = api, AuthService = auth, ReconnectDelaySeconds = 1 };
        db ??= new DatabaseService(StubFixture.TempDbPath());
        var completion = new CompletionViewModel(ws);
        var audio = new AudioCaptureService();
        var interview = new InterviewViewModel(api, ws, audio, db);
        // These handlers carry the socket's questions and plan into the view model.
        ws.InterviewQuestions += raw => interview.HandleInterviewQuestions(raw);
        ws.InterviewPlan += raw => interview.HandleInterviewPlan(raw);
        // Chat goes through the completion view model. A failed send is reported on the interview
        // rather than escaping the async handler.
        interview.ChatSubmitHandler = async msg =>
        {
            try { await completion.SendMessageAsync(msg); }
            catch (Exception ex) { interview.ReportError($"Failed to send: {ex.Message}"); }
        };
        return new Launched(ws, interview, db, audio, completion);
    }

    /// <summary>
    /// How many times the backend has received the named command since the shared server started.
    /// </summary>
    private int Sent(string command) => stub.Server.Backend.Commands.Count(c => c == command);

    private async Task<Launched> ListeningAsync(string id)
    {
        var p = await LaunchAsync();
        await p.Ws.ConnectAsync(stub.Server.BaseUrl);
        await StubFixture.Until(() => p.Ws.IsSessionReady);
        var ids = Sent("interview_id");
        p.Interview.InterviewId = id;
        p.Interview.StartInterviewWithId();
        // Waiting for the new interview_id command as well as Listening means the server knows the
        // id before the test sends audio or navigation.
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Listening && Sent("interview_id") > ids);
        return p;
    }

    [Fact]
    public async Task StartByIdWaitsForQuestionsThenListensAndNavigationTellsTheServer()
    {
        var p = await LaunchAsync();
        await p.Ws.ConnectAsync(stub.Server.BaseUrl);
        await StubFixture.Until(() => p.Ws.IsSessionReady);
        var states = new List<InterviewStatus>();
        // Status changes may arrive off the test thread, so additions are locked.
        p.Interview.PropertyChanged += (_, e) => { if (e.PropertyName == "Status") lock (states) states.Add(p.Interview.Status); };
        var idsBefore = Sent("interview_id");

        p.Interview.InterviewId = "int-101";
        p.Interview.StartInterviewWithId();
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Listening);

        // Distinct collapses repeats; the order must be Waiting, then Ready, then Listening.
        Assert.Equal([InterviewStatus.Waiting, InterviewStatus.Ready, InterviewStatus.Listening], states.Distinct());
        // int-101 is expected to bring three questions and a three-topic plan.
        Assert.Equal(3, p.Interview.Questions.Count);
        Assert.Equal(3, p.Interview.InterviewPlan.Count);
        Assert.Equal(idsBefore + 1, Sent("interview_id"));

        var before = Sent("active_question");
        // Trace: Next moves 0→1 and 1→2. A third Next at the last question is expected to send
        // nothing. Previous moves 2→1. That makes three active_question commands, ending at index
        // 1.
        for (var i = 0; i < 3; i++) p.Interview.NextQuestion();
        p.Interview.PreviousQuestion();
        await StubFixture.Until(() => Sent("active_question") == before + 3);
        Assert.Equal(1, p.Interview.ActiveQuestionIndex);
        p.Ws.Disconnect();
    }

    [Fact]
    public async Task DeepLinkBeforeTheSessionIsReadyStartsOnceItIsFresh()
    {
        var p = await LaunchAsync();
        // A deep link before connecting leaves the interview Idle. The test expects it to start on
        // its own once the connect gives a fresh session.
        p.Interview.HandleDeepLink("int-202");
        Assert.Equal(InterviewStatus.Idle, p.Interview.Status);

        await p.Ws.ConnectAsync(stub.Server.BaseUrl);
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Listening);
        // Topic Communication shows that int-202's questions were loaded.
        Assert.Equal("Communication", p.Interview.Questions[0].Topic);
        p.Ws.Disconnect();
    }

    [Fact]
    public async Task CapturedAudioGoesOutFlaggedAndManualModeHoldsTheSpeechStopUntilSent()
    {
        var p = await ListeningAsync("int-101");
        var backend = stub.Server.Backend;
        var (mic, system, starts, stops) = (backend.FrameCount(0x00), backend.FrameCount(0x01), Sent("candidate_speech_start"), Sent("candidate_speech_stop"));
        var format = AudioCaptureTests.LoopbackFormat;
        void Loopback(double seconds, double amplitude) => AudioCaptureTests.Feed(b => p.Audio.ProcessSystemBuffer(b, format), format, seconds, amplitude);
        // Half a second of silence, 1.5 s of tone, then a second of silence: one detected start
        // and one stop.
        void Speak() { Loopback(0.5, 0); Loopback(1.5, 0.3); Loopback(1.0, 0); }

        AudioCaptureTests.Feed(b => p.Audio.ProcessMicBuffer(b, format), format, 1.0, 0.3);
        Speak();
        await StubFixture.Until(() => backend.FrameCount(0x00) > mic && backend.FrameCount(0x01) > system
            && Sent("candidate_speech_start") == starts + 1 && Sent("candidate_speech_stop") == stops + 1);

        p.Interview.ToggleFollowUps();
        // ManualMode is expected to persist: a new view model on the same database reads it back
        // as true.
        p.Interview.ManualMode = true;
        Assert.True(new InterviewViewModel(null!, p.Ws, new AudioCaptureService(), p.Db).ManualMode);
        Speak();
        // In manual mode the detector's stop is counted as suppressed and not sent, while the
        // start still goes out.
        Assert.Equal(1, p.Interview.VadStopSuppressedCount);
        await StubFixture.Until(() => Sent("candidate_speech_start") == starts + 2);
        Assert.Equal(stops + 1, Sent("candidate_speech_stop"));
        // SendManualStop sends the held stop, taking the server's stop count to stops + 2.
        await p.Interview.SendManualStop();
        await StubFixture.Until(() => Sent("candidate_speech_stop") == stops + 2);

        p.Interview.ToggleEnglishAssessment();
        // A second SendManualStop with no new speech leaves ManualStopSentCount at 1.
        await p.Interview.SendManualStop();
        Assert.Equal(1, p.Interview.ManualStopSentCount);
        p.Ws.Disconnect();
    }

    [Fact]
    public async Task DroppedLinkPausesReconnectResumesAndEndAckResetsToIdle()
    {
        var p = await ListeningAsync("int-101");

        var asked = Sent("active_question");
        // Dropping the server's connections is expected to pause the interview and flag the
        // disconnect. After the one-second reconnect it returns to Listening and sends the active
        // question again.
        await stub.Server.Backend.DropConnectionsAsync();
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Paused);
        Assert.True(p.Interview.DisconnectedDuringInterview);
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Listening);
        Assert.False(p.Interview.DisconnectedDuringInterview);
        await StubFixture.Until(() => Sent("active_question") == asked + 1);

        // end_interview is sent straight through the socket. The backend's ack is expected to
        // reset the view model to Idle, with no questions and an empty id.
        await p.Ws.SendCommandAsync("end_interview", null);
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Idle);
        Assert.Empty(p.Interview.Questions);
        Assert.Equal("", p.Interview.InterviewId);
        p.Ws.Disconnect();
    }

    [Fact]
    public async Task StopDialogPausesResumesAndFinishes()
    {
        var p = await ListeningAsync("int-202");
        p.Interview.RequestStop();
        Assert.True(p.Interview.ShowStopDialog);
        p.Interview.PauseInterview();
        Assert.Equal(InterviewStatus.Paused, p.Interview.Status);
        // Once paused, RequestStop is expected to leave the dialog hidden.
        p.Interview.RequestStop();
        Assert.False(p.Interview.ShowStopDialog);

        p.Interview.ResumeInterview();
        await StubFixture.Until(() => p.Interview.Status == InterviewStatus.Listening);

        // StopInterview resets the panel through App's CompletionViewModel, which OnLaunched sets;
        // the panel holds the start's answer.
        typeof(App).GetProperty(nameof(App.CompletionVM))!.SetValue(null, p.Completion);
        // The panel must hold the start's finished answer, so StopInterview has text to clear.
        await StubFixture.Until(() => p.Completion is { HasResponse: true, IsLoading: false });
        // Set to true so that the later assertion shows StopInterview resets it.
        App.PanelManuallyDismissed = true;
        var ends = Sent("end_interview");
        // Finished while a resume is still starting capture: on the UI thread the capture start
        // goes on after the finish and its ack, and then neither listens nor undoes the reset.
        var (xunit, ui, acked) = (SynchronizationContext.Current, new HeldUiContext(), false);
        p.Ws.EndInterviewAck += () => acked = true;
        // While the held context is current, continuations that capture it are posted and wait on
        // Released. The resume's capture start therefore runs only after the stop.
        SynchronizationContext.SetSynchronizationContext(ui);
        p.Interview.PauseInterview();
        p.Interview.ResumeInterview();
        p.Interview.StopInterview();
        // Restored before asserting, so the test's own awaits do not go through the held context.
        SynchronizationContext.SetSynchronizationContext(xunit);
        // The stop must reset state synchronously: Idle status, an empty id and empty panel text.
        Assert.Equal((InterviewStatus.Idle, "", ""), (p.Interview.Status, p.Interview.InterviewId, p.Completion.ResponseText));
        Assert.False(App.PanelManuallyDismissed);
        // The end_interview command and its ack both arrive while the resume's work is still held.
        await StubFixture.Until(() => Sent("end_interview") == ends + 1 && acked);
        // Releasing lets the deferred capture start run. The half-second delay gives it time
        // before the check that it neither listens nor marks audio unavailable.
        ui.Released.SetResult();
        await Task.Delay(500);
        Assert.Equal((InterviewStatus.Idle, false), (p.Interview.Status, p.Interview.AudioUnavailable));
        p.Ws.Disconnect();
    }

    /// <summary>
    /// The UI thread's context as Program installs it, busy until Released: what an await posts
    /// back runs after the calls made meanwhile.
    /// </summary>
    private sealed class HeldUiContext : SynchronizationContext
    {
        public TaskCompletionSource Released { get; } = new();
        /// <summary>
        /// Each posted callback is chained onto Released, so none runs until SetResult is called.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => Released.Task.ContinueWith(_ => d(state));
    }
}

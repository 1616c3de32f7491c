using System.Collections.Concurrent;
using System.Text.Json;
using TorvoDor.Models;
using TorvoDor.Services;
using TorvoDor.ViewModels;

namespace TorvoDor.Tests;

/// <summary>
/// The live link through the program's own classes, joined as App joins them, against the
/// backend stand-in.
/// </summary>
public class LiveLinkTests(StubFixture stub) : IClassFixture<StubFixture>
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private static TaskCompletionSource<T> Tcs<T>() => new(TaskCreationOptions.RunContinuationsAsynchronously);

    private async Task<WebSocketService> ConnectAsync(int reconnectDelaySeconds = 1)
    {
        var auth = await stub.SignedInAuthAsync();
        var api = new MeldelixAPIService(stub.Server.BaseUrl, auth);
        var ws = new WebSocketService { ApiService = api, AuthService = auth, ReconnectDelaySeconds = reconnectDelaySeconds };
        var fresh = Tcs<bool>();
        ws.SessionFresh += () => fresh.TrySetResult(true);
        await ws.ConnectAsync(stub.Server.BaseUrl);
        await fresh.Task.WaitAsync(Wait);
        Assert.True(ws.IsConnected && ws.IsSessionReady);
        return ws;
    }

    /// <summary>
    /// Runs send and waits for the end of the answer that streams back; gives the panel's text.
    /// </summary>
    private static async Task<string> AnswerAsync(WebSocketService ws, CompletionViewModel vm, Func<Task> send)
    {
        var done = Tcs<bool>();
        Action onDone = () => done.TrySetResult(true);
        ws.ChatDone += onDone;
        await send();
        await done.Task.WaitAsync(Wait);
        ws.ChatDone -= onDone;
        Assert.False(vm.IsLoading);
        return vm.ResponseText;
    }

    [Fact]
    public async Task ChatAnswersStreamIntoThePanelAndAreKeptAsTheSessionsConversation()
    {
        var ws = await ConnectAsync();
        var path = StubFixture.TempDbPath();
        _ = new ChatsViewModel(new DatabaseService(path), ws);
        var vm = new CompletionViewModel(ws);

        var first = await AnswerAsync(ws, vm, () => vm.SendMessageAsync("How do I probe recursion?"));
        Assert.Contains("How do I probe recursion?", first);
        Assert.True(vm.HasResponse);

        var shownWhileLoading = new List<string>();
        vm.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(vm.IsLoading) && vm.IsLoading) shownWhileLoading.Add(vm.ResponseText); };
        var second = await AnswerAsync(ws, vm, () => vm.SendMessageAsync("And closures?"));
        Assert.Equal([first], shownWhileLoading);
        Assert.Contains("closures", second);
        Assert.DoesNotContain("recursion", second);

        var later = new ChatsViewModel(new DatabaseService(path), ws);
        later.Refresh();
        var conversation = Assert.Single(later.Conversations);
        Assert.Equal("How do I probe recursion?", conversation.Title);
        later.SelectedConversation = conversation;
        Assert.Equal(["How do I probe recursion?", first, "And closures?", second], later.Messages.Select(m => m.Content));
        Assert.Equal([MessageRole.User, MessageRole.Assistant], later.Messages.Take(2).Select(m => m.Role));
        ws.Disconnect();
    }

    [Fact]
    public async Task InterviewStartsByIdSendsAudioAndIsResumedAfterTheServerDropsTheLink()
    {
        var ws = await ConnectAsync();
        var vm = new CompletionViewModel(ws);
        Assert.Contains("no interview with id int-999", await AnswerAsync(ws, vm, () => vm.SendMessageAsync("I want to start interview with id int-999")));

        var questions = Tcs<Dictionary<string, object?>>();
        var plan = Tcs<Dictionary<string, object?>>();
        ws.InterviewQuestions += q => questions.TrySetResult(q);
        ws.InterviewPlan += p => plan.TrySetResult(p);
        await AnswerAsync(ws, vm, () => vm.SendMessageAsync("I want to start interview with id int-101"));
        var byTopic = await questions.Task.WaitAsync(Wait);
        Assert.Equal(2, ((JsonElement)byTopic["Data structures"]!).GetArrayLength());
        var topics = InterviewPlanTopic.Parse(await plan.Task.WaitAsync(Wait));
        Assert.Equal(["Warm-up", "Data structures", "System design"], topics.Select(t => t.Name));

        await ws.SendCommandAsync("interview_id", new { interview_id = "int-101" });
        for (var i = 0; i < 2; i++) await ws.SendBinaryAsync([1, 2, 3], 0x00);
        for (var i = 0; i < 3; i++) await ws.SendBinaryAsync([4, 5], 0x01);
        await ws.SendCandidateSpeechStartAsync();
        var heard = await AnswerAsync(ws, vm, () => ws.SendCandidateSpeechStopAsync(1234));
        Assert.Contains("2 frames on 0x00", heard);
        Assert.Contains("3 frames on 0x01", heard);
        Assert.Equal((2, 3), (stub.Server.Backend.FrameCount(0x00), stub.Server.Backend.FrameCount(0x01)));

        var disconnected = Tcs<bool>();
        var resumed = Tcs<string?>();
        var countdown = new ConcurrentQueue<int>();
        ws.Disconnected += () => disconnected.TrySetResult(ws.IsConnected);
        ws.SessionResumed += (_, interviewId) => resumed.TrySetResult(interviewId);
        ws.ConnectionChanged += up => { if (!up && ws.IsReconnecting) countdown.Enqueue(ws.ReconnectCountdown); };
        await stub.Server.Backend.DropConnectionsAsync();
        Assert.False(await disconnected.Task.WaitAsync(Wait));
        Assert.Equal("int-101", await resumed.Task.WaitAsync(Wait));
        Assert.Contains(1, countdown);
        Assert.True(ws.IsConnected && !ws.IsReconnecting);

        var ack = Tcs<bool>();
        ws.EndInterviewAck += () => ack.TrySetResult(true);
        await ws.SendCommandAsync("end_interview", null);
        await ack.Task.WaitAsync(Wait);
        ws.Disconnect();
    }

    [Fact]
    public async Task ManualReconnectCutsTheCountdownShortAndSendsFailWhileDisconnected()
    {
        var ws = await ConnectAsync(reconnectDelaySeconds: 60);
        var disconnected = Tcs<bool>();
        var resumed = Tcs<string?>();
        ws.Disconnected += () => disconnected.TrySetResult(true);
        ws.SessionResumed += (_, interviewId) => resumed.TrySetResult(interviewId);
        await stub.Server.Backend.DropConnectionsAsync();
        await disconnected.Task.WaitAsync(Wait);
        Assert.True(ws.IsReconnecting && ws.ReconnectCountdown > 0);
        await Assert.ThrowsAsync<InvalidOperationException>(() => new CompletionViewModel(ws).SendMessageAsync("hello"));

        ws.ManualReconnect();
        Assert.Null(await resumed.Task.WaitAsync(Wait));
        Assert.True(ws.IsConnected && ws.IsSessionReady && !ws.IsReconnecting);

        ws.Disconnect();
        Assert.False(ws.IsConnected || ws.IsSessionReady || ws.IsReconnecting);
        await Assert.ThrowsAsync<InvalidOperationException>(() => ws.SendBinaryAsync([1], 0x00));

        var fresh = Tcs<bool>();
        ws.SessionFresh += () => fresh.TrySetResult(true);
        ws.ManualReconnect();
        await fresh.Task.WaitAsync(Wait);
        ws.Disconnect();
    }
}

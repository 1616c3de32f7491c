/*
 * Exercises WebSocketService with CompletionViewModel and ChatsViewModel against the stub backend.
 * ConnectAsync builds a signed-in socket and waits for SessionFresh, and AnswerAsync sends and
 * waits for ChatDone. One test streams two answers into the panel and reads them back from the
 * database as one conversation. The other drops the link and expects the session to resume with
 * its interview id after a counted-down delay.
 */
using System.Collections.Concurrent;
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
    /// <summary>
    /// An upper bound on each wait, so a missing event fails the test instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Completing the source runs awaiting continuations asynchronously, not inline inside the
    /// event raiser's call.
    /// </summary>
    private static TaskCompletionSource<T> Tcs<T>() => new(TaskCreationOptions.RunContinuationsAsynchronously);

    private async Task<WebSocketService> ConnectAsync(int reconnectDelaySeconds = 1)
    {
        var auth = await stub.SignedInAuthAsync();
        var api = new MeldelixAPIService(stub.Server.BaseUrl, auth);
        var ws = new WebSocketService { ApiService = api, AuthService = auth, ReconnectDelaySeconds = reconnectDelaySeconds };
        var fresh = Tcs<bool>();
        // Subscribed before connecting, so a SessionFresh raised during the connect is not missed.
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
        // Kept in a variable so that the same delegate can be unsubscribed after the answer ends.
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
        // This ChatsViewModel is discarded. Creating it against the socket is what records the
        // exchange in the database file that the later instance reads.
        _ = new ChatsViewModel(new DatabaseService(path), ws);
        var vm = new CompletionViewModel(ws);

        var first = await AnswerAsync(ws, vm, () => vm.SendMessageAsync("How do I probe recursion?"));
        Assert.Contains("How do I probe recursion?", first);
        Assert.True(vm.HasResponse);

        var shownWhileLoading = new List<string>();
        // Records the panel text whenever loading begins. The first answer must still be showing
        // when the second starts, and must then be replaced.
        vm.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(vm.IsLoading) && vm.IsLoading) shownWhileLoading.Add(vm.ResponseText); };
        var second = await AnswerAsync(ws, vm, () => vm.SendMessageAsync("And closures?"));
        Assert.Equal([first], shownWhileLoading);
        Assert.Contains("closures", second);
        Assert.DoesNotContain("recursion", second);

        var later = new ChatsViewModel(new DatabaseService(path), ws);
        later.Refresh();
        var conversation = Assert.Single(later.Conversations);
        // The conversation is titled by its first user message.
        Assert.Equal("How do I probe recursion?", conversation.Title);
        later.SelectedConversation = conversation;
        Assert.Equal(["How do I probe recursion?", first, "And closures?", second], later.Messages.Select(m => m.Content));
        Assert.Equal([MessageRole.User, MessageRole.Assistant], later.Messages.Take(2).Select(m => m.Role));
        ws.Disconnect();
    }

    [Fact]
    public async Task ADroppedLinkCountsDownThenResumesTheSessionWithItsInterview()
    {
        // A two-second delay, so the countdown seen while the link is down is expected to read 2,
        // then 1.
        var ws = await ConnectAsync(reconnectDelaySeconds: 2);
        await ws.SendCommandAsync("interview_id", new { interview_id = "int-101" });
        await StubFixture.Until(() => stub.Server.Backend.Commands.Contains("interview_id"));

        var resumed = Tcs<string?>();
        var countdown = new ConcurrentQueue<int>();
        ws.SessionResumed += (_, interviewId) => resumed.TrySetResult(interviewId);
        // Samples the countdown on each down notification raised during reconnecting.
        ws.ConnectionChanged += up => { if (!up && ws.IsReconnecting) countdown.Enqueue(ws.ReconnectCountdown); };
        await stub.Server.Backend.DropConnectionsAsync();
        Assert.Equal("int-101", await resumed.Task.WaitAsync(Wait));
        Assert.Equal([2, 1], countdown.Distinct());
        Assert.True(ws.IsConnected && !ws.IsReconnecting);
        ws.Disconnect();
    }
}

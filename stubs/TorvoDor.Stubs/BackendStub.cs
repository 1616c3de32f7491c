using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace TorvoDor.Stubs;

/// <summary>
/// Stand-in for the assistant backend's WebSocket at /ws, not the real backend. It takes a bearer
/// token that the sign-in stand-in issued, speaks the program's commands ({"command", "payload"})
/// and the server's messages ({"type", "data"}), keeps sessions (resumed with their interview id
/// on reconnect, then asking for the active question), answers "start interview with id X" with
/// that interview's questions and plan from interviews.json, streams other chat answers built from
/// the message, acknowledges end_interview, and counts binary frames per flag byte. Tests read the
/// counts and the commands received, and can drop every open connection.
/// </summary>
public sealed partial class BackendStub
{
    private sealed class Session { public string? InterviewId; }

    private readonly SignInStub _signIn;
    private readonly Dictionary<string, JsonElement> _interviews;
    private readonly ConcurrentDictionary<string, Session> _sessions = new();
    private readonly ConcurrentDictionary<WebSocket, HttpContext> _open = new();
    private readonly ConcurrentDictionary<byte, int> _frames = new();
    private readonly ConcurrentQueue<string> _commands = new();

    public BackendStub(SignInStub signIn, string interviewsFile)
    {
        _signIn = signIn;
        _interviews = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(interviewsFile))!;
    }

    /// <summary>
    /// How many binary frames arrived with this flag byte (0x00 interviewer mic, 0x01 candidate).
    /// </summary>
    public int FrameCount(byte flag) => _frames.GetValueOrDefault(flag);

    /// <summary>
    /// The names of the commands received, in order.
    /// </summary>
    public IReadOnlyList<string> Commands => _commands.ToArray();

    /// <summary>
    /// Aborts every open connection from the server side, as a lost link would.
    /// </summary>
    public Task DropConnectionsAsync()
    {
        // A connection that is closing may have disposed its context already.
        foreach (var (ws, ctx) in _open)
            try { ws.Abort(); ctx.Abort(); } catch (ObjectDisposedException) { }
        return Task.CompletedTask;
    }

    public void Map(WebApplication app) => app.Map("/ws", async (HttpContext ctx) =>
    {
        var auth = ctx.Request.Headers.Authorization.ToString();
        if (!auth.StartsWith("Bearer ") || _signIn.EmailForToken(auth["Bearer ".Length..]) == null)
        {
            ctx.Response.StatusCode = 401;
            return;
        }
        if (!ctx.WebSockets.IsWebSocketRequest)
        {
            ctx.Response.StatusCode = 400;
            return;
        }
        using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
        _open[ws] = ctx;
        try
        {
            var asked = ctx.Request.Query["session_id"].ToString();
            if (_sessions.TryGetValue(asked, out var session))
            {
                await SendAsync(ws, "session_resumed", new { session_id = asked, interview_id = session.InterviewId });
                // A resumed interview may have moved on while the link was down.
                if (session.InterviewId != null) await SendAsync(ws, "request_active_question", new { });
            }
            else
            {
                var id = $"ses_{Guid.NewGuid():N}";
                _sessions[id] = session = new Session();
                await SendAsync(ws, "session_fresh", new { session_id = id });
            }
            await ServeAsync(ws, session);
        }
        catch (Exception ex) when (ex is WebSocketException or OperationCanceledException or IOException) { }
        finally { _open.TryRemove(ws, out _); }
    });

    private async Task ServeAsync(WebSocket ws, Session session)
    {
        var buffer = new byte[64 * 1024];
        var message = new MemoryStream();
        while (true)
        {
            var r = await ws.ReceiveAsync(buffer, CancellationToken.None);
            if (r.MessageType == WebSocketMessageType.Close)
            {
                await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                return;
            }
            message.Write(buffer, 0, r.Count);
            if (!r.EndOfMessage) continue;
            var bytes = message.ToArray();
            message.SetLength(0);
            if (r.MessageType == WebSocketMessageType.Binary)
            {
                if (bytes.Length > 0) _frames.AddOrUpdate(bytes[0], 1, (_, n) => n + 1);
                continue;
            }
            using var doc = JsonDocument.Parse(bytes);
            var command = doc.RootElement.GetProperty("command").GetString() ?? "";
            var payload = doc.RootElement.TryGetProperty("payload", out var p) ? p : default;
            _commands.Enqueue(command);
            await HandleAsync(ws, session, command, payload);
        }
    }

    private async Task HandleAsync(WebSocket ws, Session session, string command, JsonElement payload)
    {
        string? Field(string name) =>
            payload.ValueKind == JsonValueKind.Object && payload.TryGetProperty(name, out var v) ? v.ToString() : null;

        switch (command)
        {
            case "interview_id":
                session.InterviewId = Field("interview_id");
                break;
            case "end_interview":
                session.InterviewId = null;
                await SendAsync(ws, "end_interview_ack", new { });
                break;
            case "candidate_speech_stop":
                await StreamAnswerAsync(ws, $"The candidate stopped speaking at {Field("epoch_ms")}. Received so far: " +
                    $"{FrameCount(0x00)} frames on 0x00 (interviewer mic) and {FrameCount(0x01)} frames on 0x01 (candidate audio).");
                break;
            case "chat_message":
                var text = Field("text") ?? "";
                var start = StartInterview().Match(text);
                if (!start.Success)
                    await StreamAnswerAsync(ws, $"Here is a thought on \"{text}\": ask the candidate to walk through an example step by step.");
                else if (_interviews.TryGetValue(start.Groups[1].Value, out var interview))
                {
                    await SendAsync(ws, "interview_questions", interview.GetProperty("questions"));
                    await SendAsync(ws, "interview_plan", interview.GetProperty("plan"));
                    await StreamAnswerAsync(ws, $"Interview {start.Groups[1].Value} is ready: its questions and plan are in the panel.");
                }
                else
                    await StreamAnswerAsync(ws, $"There is no interview with id {start.Groups[1].Value}.");
                break;
        }
    }

    /// <summary>
    /// Sends the answer as a few chat_chunk messages, then chat_done.
    /// </summary>
    private static async Task StreamAnswerAsync(WebSocket ws, string answer)
    {
        var words = answer.Split(' ');
        var size = Math.Max(1, (words.Length + 2) / 3);
        for (var i = 0; i < words.Length; i += size)
            await SendAsync(ws, "chat_chunk", new { text = string.Join(' ', words.Skip(i).Take(size)) + (i + size < words.Length ? " " : "") });
        await SendAsync(ws, "chat_done", new { });
    }

    private static Task SendAsync(WebSocket ws, string type, object data) =>
        ws.SendAsync(JsonSerializer.SerializeToUtf8Bytes(new { type, data }), WebSocketMessageType.Text, true, CancellationToken.None);

    [GeneratedRegex(@"start interview with id\s+([\w-]+)", RegexOptions.IgnoreCase)]
    private static partial Regex StartInterview();
}

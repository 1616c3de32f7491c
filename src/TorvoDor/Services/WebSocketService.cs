using System.Net.WebSockets;
using System.Text;
using System.Text.Json;

namespace TorvoDor.Services;

/// <summary>
/// The live link to the assistant backend: one WebSocket at {baseUrl}/ws (https -> wss,
/// http -> ws), opened with the signed-in user's token. The program's commands go out as
/// {"command": name, "payload": {...}}; the server's messages come in as {"type": name,
/// "data": {...}}. A drop it wasn't told to make raises Disconnected and ConnectionChanged(false)
/// and reconnects by itself after a countdown, offering the last session id so the server can
/// resume the session. Events are raised from the receive loop on the thread pool.
/// </summary>
public class WebSocketService
{
    private static readonly JsonSerializerOptions Json = new() { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower };

    /// <summary>
    /// The one shape of the program's commands on the wire.
    /// </summary>
    private sealed record CommandMessage(string Command, object Payload);

    /// <summary>
    /// The one shape of the server's messages on the wire.
    /// </summary>
    private sealed record ServerMessage(string? Type, JsonElement Data);

    private readonly object _gate = new();
    private readonly SemaphoreSlim _sendLock = new(1, 1);
    private ClientWebSocket? _socket;
    private CancellationTokenSource _link = new();
    private string? _baseUrl;
    private string? _sessionId;

    /// <summary>
    /// The backend's HTTP side; ManualReconnect takes its address when ConnectAsync was never
    /// called.
    /// </summary>
    public required MeldelixAPIService ApiService { get; init; }

    /// <summary>
    /// Gives the signed-in user's token for each connection attempt.
    /// </summary>
    public required ClerkAuthService AuthService { get; init; }

    /// <summary>
    /// Seconds counted down before each automatic reconnect attempt.
    /// </summary>
    internal int ReconnectDelaySeconds { get; set; } = 3;

    /// <summary>
    /// True while the socket is open, before and after the session message.
    /// </summary>
    public bool IsConnected => _socket is { State: WebSocketState.Open };

    /// <summary>
    /// True once the server sent session_fresh or session_resumed; false again on a drop or close.
    /// </summary>
    public bool IsSessionReady { get; private set; }

    /// <summary>
    /// True from an unasked drop until the link is back, Disconnect() or ManualReconnect().
    /// </summary>
    public bool IsReconnecting { get; private set; }

    /// <summary>
    /// Seconds left before the next automatic attempt; 0 while attempting or not reconnecting.
    /// </summary>
    public int ReconnectCountdown { get; private set; }

    /// <summary>
    /// True when the socket opens; false when it drops or closes, and on every countdown tick
    /// (read IsReconnecting and ReconnectCountdown then).
    /// </summary>
    public event Action<bool>? ConnectionChanged;

    /// <summary>
    /// Raised once per drop that the program didn't ask for, before reconnecting starts.
    /// </summary>
    public event Action? Disconnected;

    /// <summary>
    /// session_resumed: the server kept the offered session (id, its interview id or null).
    /// </summary>
    public event Action<string, string?>? SessionResumed;

    /// <summary>
    /// session_fresh: the server started a new session.
    /// </summary>
    public event Action? SessionFresh;

    /// <summary>
    /// interview_questions: questions grouped by topic; values are JsonElement.
    /// </summary>
    public event Action<Dictionary<string, object?>>? InterviewQuestions;

    /// <summary>
    /// interview_plan: planned questions by topic; values are JsonElement.
    /// </summary>
    public event Action<Dictionary<string, object?>>? InterviewPlan;

    /// <summary>
    /// end_interview_ack: the server ended the interview.
    /// </summary>
    public event Action? EndInterviewAck;

    /// <summary>
    /// request_active_question: the server asks which question is active.
    /// </summary>
    public event Action? ActiveQuestionRequested;

    /// <summary>
    /// Raised with the text as a chat_message goes out, before its answer can arrive.
    /// </summary>
    public event Action<string>? ChatMessageSent;

    /// <summary>
    /// chat_chunk: the next piece of the answer that is streaming in.
    /// </summary>
    public event Action<string>? ChatChunk;

    /// <summary>
    /// chat_done: the streaming answer is complete.
    /// </summary>
    public event Action? ChatDone;

    /// <summary>
    /// Opens the link to baseUrl, replacing any earlier one. On failure it starts reconnecting by
    /// itself and rethrows.
    /// </summary>
    public async Task ConnectAsync(string baseUrl)
    {
        _baseUrl = baseUrl;
        var ct = Restart();
        try { await OpenAsync(ct); }
        catch (Exception ex) when (!ct.IsCancellationRequested)
        {
            Console.WriteLine($"[WebSocket] Connect failed: {ex.Message}");
            StartReconnecting(ct);
            throw;
        }
    }

    /// <summary>
    /// Stops reconnecting, closes the socket and forgets the session (the next connect is fresh).
    /// </summary>
    public void Disconnect()
    {
        Console.WriteLine("[WebSocket] Disconnect requested");
        Restart();
        _sessionId = null;
    }

    /// <summary>
    /// Cancels any countdown and reconnects now, offering the current session; also after
    /// Disconnect() or a failed first connect.
    /// </summary>
    public void ManualReconnect()
    {
        var baseUrl = _baseUrl ??= ApiService.BaseUrl;
        Console.WriteLine($"[WebSocket] Manual reconnect to {baseUrl}");
        var ct = Restart();
        _ = Task.Run(async () =>
        {
            try { await OpenAsync(ct); }
            catch (Exception ex)
            {
                if (ct.IsCancellationRequested) return;
                Console.WriteLine($"[WebSocket] Manual reconnect failed: {ex.Message}");
                StartReconnecting(ct);
            }
        });
    }

    /// <summary>
    /// Sends {"command": command, "payload": payload ?? {}}. Throws InvalidOperationException
    /// when not connected.
    /// </summary>
    public Task SendCommandAsync(string command, object? payload) => SendCommandAsync(command, payload, null);

    private Task SendCommandAsync(string command, object? payload, Action? sending) =>
        SendAsync(JsonSerializer.SerializeToUtf8Bytes(new CommandMessage(command, payload ?? new { }), Json), WebSocketMessageType.Text, sending);

    /// <summary>
    /// Sends one binary frame: the flag byte (0x00 interviewer mic, 0x01 candidate system audio),
    /// then the data.
    /// </summary>
    public Task SendBinaryAsync(byte[] data, byte flag)
    {
        var frame = new byte[data.Length + 1];
        frame[0] = flag;
        data.CopyTo(frame, 1);
        return SendAsync(frame, WebSocketMessageType.Binary);
    }

    /// <summary>
    /// Tells the server that voice activity detection heard the candidate start speaking.
    /// </summary>
    public Task SendCandidateSpeechStartAsync() => SendCommandAsync("candidate_speech_start", null);

    /// <summary>
    /// Tells the server the candidate stopped speaking at epochMs (Unix milliseconds, UTC).
    /// </summary>
    public Task SendCandidateSpeechStopAsync(long epochMs) =>
        SendCommandAsync("candidate_speech_stop", new { epoch_ms = epochMs });

    /// <summary>
    /// Sends a chat_message, raising ChatMessageSent once the link is known to be open and before
    /// the message goes out, so the question is kept before its answer; the answer streams back as
    /// ChatChunk and ChatDone.
    /// </summary>
    public Task SendChatMessageAsync(string text) =>
        SendCommandAsync("chat_message", new { text }, () => ChatMessageSent?.Invoke(text));

    private async Task SendAsync(byte[] bytes, WebSocketMessageType type, Action? sending = null)
    {
        await _sendLock.WaitAsync();
        try
        {
            var socket = _socket;
            if (socket is not { State: WebSocketState.Open })
                throw new InvalidOperationException("The link to the backend is not connected.");
            sending?.Invoke();
            await socket.SendAsync(bytes, type, true, CancellationToken.None);
        }
        finally { _sendLock.Release(); }
    }

    /// <summary>
    /// Ends whatever runs now (socket, receive loop, countdown) as a drop the program asked for,
    /// and gives the token for what runs next.
    /// </summary>
    private CancellationToken Restart()
    {
        ClientWebSocket? old;
        bool announce;
        CancellationToken ct;
        lock (_gate)
        {
            _link.Cancel();
            _link = new CancellationTokenSource();
            ct = _link.Token;
            old = _socket;
            _socket = null;
            announce = old != null || IsReconnecting;
            IsSessionReady = false;
            IsReconnecting = false;
            ReconnectCountdown = 0;
        }
        old?.Abort();
        old?.Dispose();
        if (announce) ConnectionChanged?.Invoke(false);
        return ct;
    }

    private async Task OpenAsync(CancellationToken ct)
    {
        var token = await AuthService.GetSessionTokenAsync()
            ?? throw new InvalidOperationException("Not signed in.");
        var socket = new ClientWebSocket();
        try
        {
            socket.Options.SetRequestHeader("Authorization", $"Bearer {token}");
            var uri = LinkUri(_baseUrl!, _sessionId);
            Console.WriteLine($"[WebSocket] Connecting to {uri.GetLeftPart(UriPartial.Path)}");
            await socket.ConnectAsync(uri, ct);
            lock (_gate)
            {
                ct.ThrowIfCancellationRequested();
                _socket = socket;
                IsReconnecting = false;
                ReconnectCountdown = 0;
            }
        }
        catch
        {
            socket.Dispose();
            throw;
        }
        Console.WriteLine("[WebSocket] Connected");
        ConnectionChanged?.Invoke(true);
        _ = ReceiveLoopAsync(socket, ct);
    }

    private static Uri LinkUri(string baseUrl, string? sessionId)
    {
        var b = new UriBuilder(baseUrl);
        b.Scheme = b.Scheme == Uri.UriSchemeHttps ? "wss" : b.Scheme == Uri.UriSchemeHttp ? "ws" : b.Scheme;
        b.Path = b.Path.TrimEnd('/') + "/ws";
        b.Query = sessionId == null ? "" : "session_id=" + Uri.EscapeDataString(sessionId);
        return b.Uri;
    }

    private async Task ReceiveLoopAsync(ClientWebSocket socket, CancellationToken ct)
    {
        var buffer = new byte[16 * 1024];
        using var message = new MemoryStream();
        try
        {
            while (true)
            {
                var result = await socket.ReceiveAsync(buffer, ct);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    Console.WriteLine($"[WebSocket] Server closed the link: {result.CloseStatus} {result.CloseStatusDescription}");
                    break;
                }
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage) continue;
                if (result.MessageType == WebSocketMessageType.Text)
                    Dispatch(Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length));
                message.SetLength(0);
            }
        }
        catch (Exception ex)
        {
            if (!ct.IsCancellationRequested) Console.WriteLine($"[WebSocket] Connection lost: {ex.Message}");
        }
        OnDropped(socket, ct);
    }

    /// <summary>
    /// After the receive loop ends: unless the socket was closed on request, announces the drop
    /// and starts reconnecting.
    /// </summary>
    private void OnDropped(ClientWebSocket socket, CancellationToken ct)
    {
        lock (_gate)
        {
            if (_socket != socket || ct.IsCancellationRequested)
            {
                socket.Dispose();
                return;
            }
            _socket = null;
            IsSessionReady = false;
            IsReconnecting = true;
            ReconnectCountdown = ReconnectDelaySeconds;
        }
        socket.Dispose();
        Console.WriteLine("[WebSocket] Disconnected — reconnecting");
        Disconnected?.Invoke();
        ConnectionChanged?.Invoke(false);
        StartReconnecting(ct);
    }

    /// <summary>
    /// Counts down ReconnectDelaySeconds (raising ConnectionChanged(false) each second) and
    /// tries again, until connected or ct is cancelled.
    /// </summary>
    private void StartReconnecting(CancellationToken ct) => _ = Task.Run(async () =>
    {
        try
        {
            for (var attempt = 1; ; attempt++)
            {
                for (var s = ReconnectDelaySeconds; s > 0; s--)
                {
                    lock (_gate)
                    {
                        if (ct.IsCancellationRequested) return;
                        IsReconnecting = true;
                        ReconnectCountdown = s;
                    }
                    ConnectionChanged?.Invoke(false);
                    await Task.Delay(1000, ct);
                }
                lock (_gate) ReconnectCountdown = 0;
                try
                {
                    Console.WriteLine($"[WebSocket] Reconnect attempt {attempt}");
                    await OpenAsync(ct);
                    return;
                }
                catch (Exception ex) when (!ct.IsCancellationRequested)
                {
                    Console.WriteLine($"[WebSocket] Reconnect attempt {attempt} failed: {ex.Message}");
                }
            }
        }
        catch (Exception) when (ct.IsCancellationRequested) { }
    });

    /// <summary>
    /// Raises the event of one server message; a bad message or a throwing handler is only logged.
    /// </summary>
    private void Dispatch(string text)
    {
        try
        {
            var msg = JsonSerializer.Deserialize<ServerMessage>(text, Json)!;
            var data = msg.Data;
            switch (msg.Type)
            {
                case "session_fresh":
                case "session_resumed":
                    var sessionId = Str(data, "session_id") ?? "";
                    _sessionId = sessionId;
                    IsSessionReady = true;
                    Console.WriteLine($"[WebSocket] {msg.Type}: {sessionId}");
                    if (msg.Type == "session_fresh") SessionFresh?.Invoke();
                    else SessionResumed?.Invoke(sessionId, Str(data, "interview_id"));
                    break;
                case "interview_questions":
                    InterviewQuestions?.Invoke(Dict(data));
                    break;
                case "interview_plan":
                    InterviewPlan?.Invoke(Dict(data));
                    break;
                case "end_interview_ack":
                    EndInterviewAck?.Invoke();
                    break;
                case "request_active_question":
                    ActiveQuestionRequested?.Invoke();
                    break;
                case "chat_chunk":
                    ChatChunk?.Invoke(Str(data, "text") ?? "");
                    break;
                case "chat_done":
                    ChatDone?.Invoke();
                    break;
                default:
                    Console.WriteLine($"[WebSocket] Unknown message type: {msg.Type}");
                    break;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[WebSocket] Failed to handle message: {ex.Message}");
        }
    }

    private static string? Str(JsonElement data, string name) =>
        data.ValueKind == JsonValueKind.Object && data.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String
            ? v.GetString()
            : null;

    private static Dictionary<string, object?> Dict(JsonElement data) =>
        data.ValueKind == JsonValueKind.Object ? data.Deserialize<Dictionary<string, object?>>()! : [];
}

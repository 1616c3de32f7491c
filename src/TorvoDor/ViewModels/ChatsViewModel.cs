using System.Collections.ObjectModel;
using System.Text;
using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.ViewModels;

/// <summary>
/// The chats page: past conversations and the selected one's messages, read from the database.
/// The chat over the link is saved as it goes on, one conversation per WebSocket session (a new one
/// after session_fresh, titled from its first message). The link's events arrive on the thread
/// pool, so they only write to the database; the collections change only in Refresh and the
/// SelectedConversation setter, on the UI thread.
/// </summary>
public class ChatsViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly DatabaseService _db;
    private readonly object _gate = new();
    private readonly StringBuilder _answer = new();
    private Conversation? _live;
    private Conversation? _selected;

    public ObservableCollection<Conversation> Conversations { get; } = new();
    public ObservableCollection<ChatMessage> Messages { get; } = new();

    /// <summary>
    /// Setting it loads its messages into Messages (empty for null).
    /// </summary>
    public Conversation? SelectedConversation
    {
        get => _selected;
        set
        {
            _selected = value;
            OnPropertyChanged();
            Messages.Clear();
            if (value == null) return;
            foreach (var m in _db.GetMessages(value.Id)) Messages.Add(m);
        }
    }

    public ChatsViewModel(DatabaseService db, WebSocketService ws)
    {
        _db = db;
        ws.SessionFresh += () => { lock (_gate) { _live = null; _answer.Clear(); } };
        ws.ChatMessageSent += text => Save(MessageRole.User, text);
        ws.ChatChunk += chunk => { lock (_gate) _answer.Append(chunk); };
        ws.ChatDone += () =>
        {
            string text;
            lock (_gate) { text = _answer.ToString(); _answer.Clear(); }
            if (text.Length > 0) Save(MessageRole.Assistant, text);
        };
    }

    /// <summary>
    /// Reloads Conversations from the database, newest first; the page calls it when shown.
    /// </summary>
    public void Refresh()
    {
        Conversations.Clear();
        foreach (var c in _db.GetConversations()) Conversations.Add(c);
    }

    /// <summary>
    /// Saves a message into the live session's conversation, starting it if there is none yet.
    /// </summary>
    private void Save(MessageRole role, string content)
    {
        lock (_gate)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            _live = _live == null ? new Conversation(Conversation.NewId(), Title(content), now, now) : _live with { UpdatedAt = now };
            _db.SaveConversation(_live);
            _db.SaveMessage(new ChatMessage(ChatMessage.NewId(), _live.Id, role, content, now));
        }
    }

    private static string Title(string text)
    {
        var line = text.Trim().Split('\n')[0].Trim();
        return line.Length <= 60 ? line : line[..57] + "...";
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
}

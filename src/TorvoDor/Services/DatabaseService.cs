using Microsoft.Data.Sqlite;
using TorvoDor.Models;

namespace TorvoDor.Services;

/// <summary>
/// The app's SQLite store, a file under %LocalAppData%\TorvoDor created with its tables on first
/// use. Each call opens its own connection, so it may be called from any thread.
/// </summary>
public class DatabaseService
{
    private readonly string _connectionString;

    /// <summary>
    /// A null path means the default file under %LocalAppData%\TorvoDor.
    /// </summary>
    public DatabaseService(string? path = null)
    {
        path ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorvoDor", "torvodor.db");
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
        _connectionString = new SqliteConnectionStringBuilder { DataSource = path }.ToString();
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
            CREATE TABLE IF NOT EXISTS settings (key TEXT PRIMARY KEY, value TEXT NOT NULL);
            CREATE TABLE IF NOT EXISTS conversations (id TEXT PRIMARY KEY, title TEXT NOT NULL,
                created_at INTEGER NOT NULL, updated_at INTEGER NOT NULL);
            CREATE TABLE IF NOT EXISTS messages (id TEXT PRIMARY KEY, conversation_id TEXT NOT NULL
                REFERENCES conversations(id), role TEXT NOT NULL, content TEXT NOT NULL,
                timestamp INTEGER NOT NULL, attached_files TEXT);
            """;
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Gives the stored value, or null when the key was never set.
    /// </summary>
    public string? GetSetting(string key)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "SELECT value FROM settings WHERE key = $key;";
        cmd.Parameters.AddWithValue("$key", key);
        return cmd.ExecuteScalar() as string;
    }

    /// <summary>
    /// Inserts the value, or replaces the one already stored under the key.
    /// </summary>
    public void SetSetting(string key, string value)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "INSERT OR REPLACE INTO settings (key, value) VALUES ($key, $value);";
        cmd.Parameters.AddWithValue("$key", key);
        cmd.Parameters.AddWithValue("$value", value);
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Inserts the conversation, or replaces the one stored under its id (title and times).
    /// </summary>
    public void SaveConversation(Conversation c)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "INSERT OR REPLACE INTO conversations (id, title, created_at, updated_at) VALUES ($id, $title, $created, $updated);";
        cmd.Parameters.AddWithValue("$id", c.Id);
        cmd.Parameters.AddWithValue("$title", c.Title);
        cmd.Parameters.AddWithValue("$created", c.CreatedAt);
        cmd.Parameters.AddWithValue("$updated", c.UpdatedAt);
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// All conversations, the most recently updated first.
    /// </summary>
    public List<Conversation> GetConversations()
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "SELECT id, title, created_at, updated_at FROM conversations ORDER BY updated_at DESC, rowid DESC;";
        using var r = cmd.ExecuteReader();
        var list = new List<Conversation>();
        while (r.Read()) list.Add(new Conversation(r.GetString(0), r.GetString(1), r.GetInt64(2), r.GetInt64(3)));
        return list;
    }

    /// <summary>
    /// Adds the message to its conversation (which must be saved first).
    /// </summary>
    public void SaveMessage(ChatMessage m)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "INSERT INTO messages (id, conversation_id, role, content, timestamp, attached_files) VALUES ($id, $conv, $role, $content, $ts, $files);";
        cmd.Parameters.AddWithValue("$id", m.Id);
        cmd.Parameters.AddWithValue("$conv", m.ConversationId);
        cmd.Parameters.AddWithValue("$role", m.Role.ToString());
        cmd.Parameters.AddWithValue("$content", m.Content);
        cmd.Parameters.AddWithValue("$ts", m.Timestamp);
        cmd.Parameters.AddWithValue("$files", (object?)m.AttachedFiles ?? DBNull.Value);
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// The conversation's messages in the order they were saved.
    /// </summary>
    public List<ChatMessage> GetMessages(string conversationId)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "SELECT id, conversation_id, role, content, timestamp, attached_files FROM messages WHERE conversation_id = $conv ORDER BY timestamp, rowid;";
        cmd.Parameters.AddWithValue("$conv", conversationId);
        using var r = cmd.ExecuteReader();
        var list = new List<ChatMessage>();
        while (r.Read())
            list.Add(new ChatMessage(r.GetString(0), r.GetString(1), Enum.Parse<MessageRole>(r.GetString(2)), r.GetString(3),
                r.GetInt64(4), r.IsDBNull(5) ? null : r.GetString(5)));
        return list;
    }

    private SqliteConnection Open()
    {
        var conn = new SqliteConnection(_connectionString);
        conn.Open();
        return conn;
    }
}

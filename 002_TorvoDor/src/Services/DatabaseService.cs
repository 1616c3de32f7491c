using Microsoft.Data.Sqlite;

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
        cmd.CommandText = "CREATE TABLE IF NOT EXISTS settings (key TEXT PRIMARY KEY, value TEXT NOT NULL);";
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

    private SqliteConnection Open()
    {
        var conn = new SqliteConnection(_connectionString);
        conn.Open();
        return conn;
    }
}

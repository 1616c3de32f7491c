/*
 * Holds user settings: theme and bar transparency live in the settings database, launch at login
 * is a value named TorvoDor under the current user's Run registry key, and connection status
 * mirrors the WebSocket service. The constructor reads initial values straight into fields, so
 * loading writes nothing back; later property sets persist at once.
 */
using System.Diagnostics;
using Microsoft.Win32;
using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.ViewModels;

public class SettingsViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly DatabaseService _db;
    private readonly CredentialService _creds;
    private readonly WebSocketService _ws;

    private string _theme = "System";
    /// <summary>
    /// Percent from 20 to 100; 85 when nothing valid is stored.
    /// </summary>
    private int _barTransparency = 85;
    private bool _launchAtLogin;
    private bool _isConnected;
    private bool _isReconnecting;

    public string Theme
    {
        get => _theme;
        set { _theme = value; OnPropertyChanged(); _db.SetSetting("theme", value); }
    }

    public int BarTransparency
    {
        get => _barTransparency;
        // Clamped before storing: 150 becomes 100 and is saved as 100, and 5 becomes 20.
        set { _barTransparency = Math.Clamp(value, 20, 100); OnPropertyChanged(); _db.SetSetting("bar_transparency", _barTransparency.ToString()); }
    }

    public bool LaunchAtLogin
    {
        get => _launchAtLogin;
        // The registry is updated on each set; its errors are ignored and do not change this
        // property.
        set { _launchAtLogin = value; OnPropertyChanged(); ApplyLaunchAtLogin(value); }
    }

    public bool IsConnected
    {
        get => _isConnected;
        private set { _isConnected = value; OnPropertyChanged(); }
    }

    public bool IsReconnecting
    {
        get => _isReconnecting;
        private set { _isReconnecting = value; OnPropertyChanged(); }
    }

    public SettingsViewModel(DatabaseService db, CredentialService creds, WebSocketService ws)
    {
        _db = db;
        _creds = creds;
        _ws = ws;
        _theme = _db.GetSetting("theme") ?? "System";
        // A missing or non-numeric stored value falls back to 85; a stored 5 is read as 20.
        _barTransparency = int.TryParse(_db.GetSetting("bar_transparency"), out var t) ? Math.Clamp(t, 20, 100) : 85;
        _launchAtLogin = IsLaunchAtLoginEnabled();

        // Both connection events update the status, and each copies the service's reconnecting
        // flag as it is at that moment.
        _ws.ConnectionChanged += connected =>
        {
            IsConnected = connected;
            IsReconnecting = _ws.IsReconnecting;
        };
        _ws.Disconnected += () =>
        {
            IsConnected = false;
            IsReconnecting = _ws.IsReconnecting;
        };
    }

    /// <summary>
    /// ManualReconnect is called synchronously and the returned task is already complete, so
    /// awaiting it does not wait for the reconnect.
    /// </summary>
    public Task ReconnectAsync()
    {
        _ws.ManualReconnect();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Turns the percent into a factor from 0.2 to 1.0; 85 gives 0.85.
    /// </summary>
    public float BarTintOpacity => _barTransparency / 100f;

    private static void ApplyLaunchAtLogin(bool enable)
    {
        try
        {
            // The path is quoted so Windows does not split it at spaces when it runs the command.
            const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
            using var key = Registry.CurrentUser.OpenSubKey(runKey, true);
            // Without the Run key, nothing is written or removed.
            if (key is null) return;

            if (enable)
            {
                var exePath = Process.GetCurrentProcess().MainModule?.FileName ?? "";
                if (!string.IsNullOrEmpty(exePath))
                    key.SetValue("TorvoDor", $"\"{exePath}\"");
            }
            else
            {
                // Removing a value that is not there is not an error.
                key.DeleteValue("TorvoDor", throwOnMissingValue: false);
            }
        }
        catch
        {
            // Registry access may be restricted; silently ignore.
        }
    }

    private static bool IsLaunchAtLoginEnabled()
    {
        try
        {
            const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
            using var key = Registry.CurrentUser.OpenSubKey(runKey);
            // Any value under that name counts as enabled, and its path is not compared with the
            // current executable; any registry error reads as disabled.
            return key?.GetValue("TorvoDor") is not null;
        }
        catch { return false; }
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
}

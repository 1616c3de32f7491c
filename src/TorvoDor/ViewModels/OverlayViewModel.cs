/*
 * Backs an overlay with indicators for microphone, system audio and connection, and lets the user
 * switch each capture on or off directly on the shared audio service, apart from the interview's
 * own start and stop logic. The connection fields are copied from the WebSocket service whenever
 * its connection state changes.
 */
using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.ViewModels;

public class OverlayViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly WebSocketService _ws;
    private readonly AudioCaptureService _audio;

    /// <summary>
    /// These flags follow only this class's own toggles; capture started or stopped elsewhere does
    /// not change them.
    /// </summary>
    private bool _isMicActive;
    private bool _isSystemAudioActive;
    private bool _isConnected;
    private bool _isReconnecting;
    private int _reconnectCountdown;

    public bool IsMicActive
    {
        get => _isMicActive;
        set { _isMicActive = value; OnPropertyChanged(); }
    }

    public bool IsSystemAudioActive
    {
        get => _isSystemAudioActive;
        set { _isSystemAudioActive = value; OnPropertyChanged(); }
    }

    public bool IsConnected
    {
        get => _isConnected;
        set { _isConnected = value; OnPropertyChanged(); }
    }

    public bool IsReconnecting
    {
        get => _isReconnecting;
        set { _isReconnecting = value; OnPropertyChanged(); }
    }

    public int ReconnectCountdown
    {
        get => _reconnectCountdown;
        set { _reconnectCountdown = value; OnPropertyChanged(); }
    }

    public OverlayViewModel(WebSocketService ws, AudioCaptureService audio)
    {
        _ws = ws;
        _audio = audio;
        // The reconnect flag and countdown are snapshots taken when the connection changes; the
        // countdown does not tick here between events.
        _ws.ConnectionChanged += connected =>
        {
            IsConnected = connected;
            IsReconnecting = _ws.IsReconnecting;
            ReconnectCountdown = _ws.ReconnectCountdown;
        };
    }

    /// <summary>
    /// The flag is set only after the start completes, so if StartMicrophoneCaptureAsync throws,
    /// the exception reaches the caller and IsMicActive stays false.
    /// </summary>
    public async Task ToggleMicAsync()
    {
        if (IsMicActive)
        {
            _audio.StopMicrophoneCapture();
            IsMicActive = false;
        }
        else
        {
            await _audio.StartMicrophoneCaptureAsync();
            IsMicActive = true;
        }
    }

    /// <summary>
    /// Same pattern for system audio: if the start fails, the flag stays false and the exception
    /// propagates.
    /// </summary>
    public async Task ToggleSystemAudioAsync()
    {
        if (IsSystemAudioActive)
        {
            _audio.StopCapture();
            IsSystemAudioActive = false;
        }
        else
        {
            // Uses Continuous, not the interview's Vad mode.
            // StopCapture is the same call the interview makes.
            await _audio.StartCaptureAsync(AudioCaptureMode.Continuous);
            IsSystemAudioActive = true;
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
}

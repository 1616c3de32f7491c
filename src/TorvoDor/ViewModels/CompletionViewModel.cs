using TorvoDor.Services;

namespace TorvoDor.ViewModels;

/// <summary>
/// The AI answer shown in the response panel: chat messages go out over the link and the answer
/// that streams back (chat_chunk ... chat_done) builds up in ResponseText. An answer keeps showing
/// until the first chunk of the next one arrives. Chunks arrive on the thread pool, so
/// PropertyChanged can fire off the UI thread.
/// </summary>
public class CompletionViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly WebSocketService _ws;
    private string _responseText = "";
    private bool _isLoading;
    private volatile bool _streaming;

    /// <summary>
    /// The streamed answer so far (the previous answer until the next one's first chunk).
    /// </summary>
    public string ResponseText
    {
        get => _responseText;
        private set
        {
            var had = HasResponse;
            _responseText = value;
            OnPropertyChanged();
            if (had != HasResponse) OnPropertyChanged(nameof(HasResponse));
        }
    }

    /// <summary>
    /// True from sending a message until its answer is done (or the send failed, or Reset).
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        private set { if (_isLoading == value) return; _isLoading = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// True when there is answer text to show.
    /// </summary>
    public bool HasResponse => _responseText.Length > 0;

    public CompletionViewModel(WebSocketService ws)
    {
        _ws = ws;
        // The first chunk of an answer replaces the old text; later ones append to it.
        _ws.ChatChunk += chunk =>
        {
            ResponseText = _streaming ? _responseText + chunk : chunk;
            _streaming = true;
        };
        _ws.ChatDone += () =>
        {
            _streaming = false;
            IsLoading = false;
        };
    }

    /// <summary>
    /// Sends the text as a chat_message. A failed send clears IsLoading and throws (App reports
    /// it through InterviewViewModel.ReportError).
    /// </summary>
    public async Task SendMessageAsync(string text)
    {
        _streaming = false;
        IsLoading = true;
        try { await _ws.SendChatMessageAsync(text); }
        catch
        {
            IsLoading = false;
            throw;
        }
    }

    /// <summary>
    /// Clears the answer and the loading state (InterviewViewModel.StopInterview).
    /// </summary>
    public void Reset()
    {
        _streaming = false;
        IsLoading = false;
        if (HasResponse) ResponseText = "";
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
}

using System.ComponentModel;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using TorvoDor.Models;
using TorvoDor.ViewModels;

namespace TorvoDor.Views;

/// <summary>
/// The always-on-top bar: interview id and start, status, the link's state, the audio and mode
/// toggles, stop, the chevron for the response panel, the dashboard and update buttons. It reports
/// its position and visibility so the panel can follow it.
/// </summary>
public sealed partial class OverlayWindow : Window
{
    public OverlayViewModel ViewModel => App.OverlayVM;
    public CompletionViewModel CompletionVM => App.CompletionVM;
    public InterviewViewModel InterviewVM => App.InterviewVM;

    private bool _closed;

    public OverlayWindow()
    {
        InitializeComponent();
        // Acrylic behind the tint lets the transparency setting show the desktop through the bar.
        SystemBackdrop = new DesktopAcrylicBackdrop();
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(DragHandle);
        if (AppWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.IsAlwaysOnTop = true;
            presenter.IsResizable = false;
            presenter.IsMaximizable = false;
            presenter.SetBorderAndTitleBar(true, false);
        }
        var area = DisplayArea.Primary.WorkArea;
        // Centred, 980×56, 16 px below the work area's top; a 1920-wide work area at X 0 puts it
        // at X 470.
        AppWindow.MoveAndResize(new Windows.Graphics.RectInt32(area.X + (area.Width - 980) / 2, area.Y + 16, 980, 56));

        // Every view model raises PropertyChanged from thread-pool tasks too, so bindings are
        // refreshed on this window's own queue.
        PropertyChangedEventHandler refresh = (_, _) => DispatcherQueue.TryEnqueue(Refresh);
        ViewModel.PropertyChanged += refresh;
        CompletionVM.PropertyChanged += refresh;
        InterviewVM.PropertyChanged += refresh;
        App.SettingsVM.PropertyChanged += refresh;
        // These App events carry no arguments, so they need an Action rather than the
        // PropertyChanged handler.
        Action refreshAll = () => DispatcherQueue.TryEnqueue(Refresh);
        App.PanelVisibilityChanged += refreshAll;
        App.UpdateReadyChanged += refreshAll;
        AppWindow.Changed += AppWindow_Changed;

        Action togglePanel = () => DispatcherQueue.TryEnqueue(TogglePanel);
        // Shortcuts are queued so the panel toggle and question navigation run on this window's
        // thread.
        Action next = () => DispatcherQueue.TryEnqueue(InterviewVM.NextQuestion);
        Action previous = () => DispatcherQueue.TryEnqueue(InterviewVM.PreviousQuestion);
        App.Shortcuts.TogglePanelRequested += togglePanel;
        App.Shortcuts.NextQuestionRequested += next;
        App.Shortcuts.PreviousQuestionRequested += previous;
        App.Shortcuts.Attach(WinRT.Interop.WindowNative.GetWindowHandle(this));

        Closed += (_, _) =>
        {
            // Set first so Refresh calls still queued after close return without touching the
            // closed window.
            _closed = true;
            ViewModel.PropertyChanged -= refresh;
            CompletionVM.PropertyChanged -= refresh;
            InterviewVM.PropertyChanged -= refresh;
            App.SettingsVM.PropertyChanged -= refresh;
            App.PanelVisibilityChanged -= refreshAll;
            App.UpdateReadyChanged -= refreshAll;
            App.Shortcuts.TogglePanelRequested -= togglePanel;
            App.Shortcuts.NextQuestionRequested -= next;
            App.Shortcuts.PreviousQuestionRequested -= previous;
            App.Shortcuts.Detach();
            // Reports the bar as hidden on close so the panel following it can hide too.
            App.NotifyOverlayBarVisibility(false);
        };
        Refresh();
    }

    /// <summary>
    /// False once closed or hidden.
    /// </summary>
    public bool IsVisible() => !_closed && AppWindow.IsVisible;

    /// <summary>
    /// The chevron shows while an interview is active or a response exists or is loading.
    /// </summary>
    public Visibility ChevronVisibility =>
        InterviewVM.Status != InterviewStatus.Idle || CompletionVM.HasResponse || CompletionVM.IsLoading ? Visibility.Visible : Visibility.Collapsed;
    /// <summary>
    /// While the bar shows, the panel shows exactly when it is not dismissed; reading the flag,
    /// not the panel, keeps the chevron right when this refresh runs before the panel's own.
    /// </summary>
    public string ChevronGlyph => App.PanelManuallyDismissed ? "\uE70D" : "\uE70E";
    public string ChevronTooltip => App.PanelManuallyDismissed ? "Show responses" : "Hide responses";

    /// <summary>
    /// Manual stop applies only in assessment mode (follow-ups on, English assessment off), so the
    /// toggle is dimmed and inert outside it, and filled while on.
    /// </summary>
    public double ManualToggleOpacity => InterviewVM.IsAssessmentMode ? 1.0 : 0.4;
    public bool ManualToggleInteractive => InterviewVM.IsAssessmentMode;
    /// <summary>
    /// Fill and text follow ManualModeActive, the border follows ManualMode, so a manual stop that
    /// is set but not active shows as outlined only.
    /// </summary>
    public Brush ManualToggleBackground => new SolidColorBrush(InterviewVM.ManualModeActive ? Colors.DodgerBlue : Colors.Transparent);
    public Brush ManualToggleForeground => new SolidColorBrush(InterviewVM.ManualModeActive ? Colors.White : Colors.Gray);
    public Brush ManualToggleBorder => new SolidColorBrush(InterviewVM.ManualMode ? Colors.DodgerBlue : Colors.Gray);
    public string ManualToggleTooltip => !InterviewVM.IsAssessmentMode
        ? "Manual stop works with follow-ups on and English assessment off"
        : InterviewVM.ManualMode ? "Manual stop on: send the stop from the panel" : "Manual stop off: speech end is detected";

    /// <summary>
    /// Connected wins over reconnecting; the countdown shown is the value copied at the last
    /// ConnectionChanged, so it does not tick between events.
    /// </summary>
    public Brush WsStatusColor => new SolidColorBrush(ViewModel.IsConnected ? Colors.LimeGreen : ViewModel.IsReconnecting ? Colors.Orange : Colors.Red);
    public string WsStatusText => ViewModel.IsConnected ? "Online"
        : ViewModel.IsReconnecting ? $"Reconnecting in {ViewModel.ReconnectCountdown}s" : "Offline";

    public string StartButtonLabel => InterviewVM.Status == InterviewStatus.Error ? "Retry" : "Start";
    /// <summary>
    /// Start needs an id with at least one non-whitespace character.
    /// </summary>
    public bool StartButtonEnabled => !string.IsNullOrWhiteSpace(InterviewVM.InterviewId);

    /// <summary>
    /// Idle and Error show the id entry; every other status shows the active controls. The two are
    /// exact complements.
    /// </summary>
    public Visibility IdleOrErrorVisibility =>
        InterviewVM.Status is InterviewStatus.Idle or InterviewStatus.Error ? Visibility.Visible : Visibility.Collapsed;
    public Visibility ActiveVisibility =>
        InterviewVM.Status is InterviewStatus.Idle or InterviewStatus.Error ? Visibility.Collapsed : Visibility.Visible;

    public Brush StatusDotColor => new SolidColorBrush(InterviewVM.Status switch
    {
        InterviewStatus.Waiting or InterviewStatus.Ready => Colors.Orange,
        InterviewStatus.Listening => Colors.LimeGreen,
        InterviewStatus.Paused => Colors.DodgerBlue,
        InterviewStatus.Error => Colors.Red,
        _ => Colors.Gray
    });

    /// <summary>
    /// While listening, no audio outranks the mic-only fallback; a null ErrorMessage falls back to
    /// fixed text.
    /// </summary>
    public string StatusText => InterviewVM.Status switch
    {
        InterviewStatus.Waiting => "Waiting for questions…",
        InterviewStatus.Ready => "Starting audio…",
        InterviewStatus.Listening => InterviewVM.AudioUnavailable ? InterviewVM.ErrorMessage ?? "No audio"
            : InterviewVM.MicrophoneFallbackActive ? "Listening (mic only)" : "Listening",
        InterviewStatus.Paused => InterviewVM.DisconnectedDuringInterview ? "Paused: connection lost" : "Paused",
        InterviewStatus.Error => InterviewVM.ErrorMessage ?? "Error",
        _ => "Ready"
    };

    private void Refresh()
    {
        if (_closed) return;
        // This window raises no change notifications of its own, so Bindings.Update is what
        // re-reads every computed property above.
        Bindings.Update();
        ResumeButton.Visibility = InterviewVM.Status == InterviewStatus.Paused ? Visibility.Visible : Visibility.Collapsed;
        UpdateButton.Visibility = App.UpdateReady ? Visibility.Visible : Visibility.Collapsed;
        // Only a solid tint is adjusted; any other background keeps its opacity.
        if (Root.Background is SolidColorBrush tint) tint.Opacity = App.SettingsVM.BarTintOpacity;
        Root.RequestedTheme = App.WindowTheme;
    }

    private void AppWindow_Changed(AppWindow sender, AppWindowChangedEventArgs args)
    {
        if (args.DidPositionChange || args.DidSizeChange)
            App.NotifyOverlayBarMoved(sender.Position.X, sender.Position.Y, sender.Size.Width, sender.Size.Height);
        if (args.DidVisibilityChange)
            App.NotifyOverlayBarVisibility(sender.IsVisible);
    }

    private void InterviewIdBox_TextChanged(object sender, TextChangedEventArgs e) => InterviewVM.InterviewId = InterviewIdBox.Text;

    private void StartButton_Click(object sender, RoutedEventArgs e) => InterviewVM.StartInterviewWithId();

    private void FollowUpsButton_Click(object sender, RoutedEventArgs e) => InterviewVM.ToggleFollowUps();

    private void EnglishButton_Click(object sender, RoutedEventArgs e) => InterviewVM.ToggleEnglishAssessment();

    private void ManualButton_Click(object sender, RoutedEventArgs e) => InterviewVM.ManualMode = !InterviewVM.ManualMode;

    private void ResumeButton_Click(object sender, RoutedEventArgs e) => InterviewVM.ResumeInterview();

    /// <summary>
    /// While listening, asks whether to pause or finish; from any other active state it finishes.
    /// </summary>
    private async void StopButton_Click(object sender, RoutedEventArgs e)
    {
        // RequestStop decides ShowStopDialog, so it must run before the check.
        InterviewVM.RequestStop();
        if (!InterviewVM.ShowStopDialog)
        {
            InterviewVM.StopInterview();
            return;
        }
        switch (await App.ShowPauseOrFinishDialogAsync())
        {
            case "pause": InterviewVM.PauseInterview(); break;
            case "finish": InterviewVM.StopInterview(); break;
            // Cancel or any other result clears the dialog flag and the interview carries on.
            default: InterviewVM.ShowStopDialog = false; break;
        }
    }

    private async void MicButton_Click(object sender, RoutedEventArgs e)
    {
        // Caught here because an exception escaping an async void handler would be unhandled on
        // the UI thread. Refresh runs either way; after a failure the flag is unchanged.
        try { await ViewModel.ToggleMicAsync(); }
        catch (Exception ex) { App.DebugLog($"Microphone toggle failed: {ex.Message}"); }
        Refresh();
    }

    private async void SystemAudioButton_Click(object sender, RoutedEventArgs e)
    {
        try { await ViewModel.ToggleSystemAudioAsync(); }
        catch (Exception ex) { App.DebugLog($"System audio toggle failed: {ex.Message}"); }
        Refresh();
    }

    private void ChevronButton_Click(object sender, RoutedEventArgs e) => TogglePanel();

    /// <summary>
    /// Shows the response panel when it is hidden and dismisses it when shown.
    /// </summary>
    private void TogglePanel()
    {
        // Only the flag flips here; showing or hiding is left to listeners of the notification.
        App.PanelManuallyDismissed = !App.PanelManuallyDismissed;
        App.NotifyPanelVisibilityChanged();
    }

    private void UpdateButton_Click(object sender, RoutedEventArgs e) => App.UpdateSvc.ApplyAndRestart();

    private void DashboardButton_Click(object sender, RoutedEventArgs e) => App.ShowDashboard();
}

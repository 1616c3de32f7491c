/*
 * Builds the app's shared services and view models once at launch, exposes them through static
 * properties, and decides which windows are open based on the sign-in state. OnLaunched reads
 * overrides from the settings store, connects the auth, API and socket services, starts a
 * background update check and wires socket events into the interview view model. Routing then
 * depends on the auth state: ShowMainWindows opens the overlay, response panel and optional
 * onboarding strip and starts the socket connection, while ShowSignInWindow disconnects and closes
 * those windows. Every later auth change repeats this routing on the UI thread. Static notify
 * methods and events let windows and view models exchange visibility and position changes without
 * holding references to each other.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using TorvoDor.TorvoDor_XamlTypeInfo;
using TorvoDor.Services;
using TorvoDor.ViewModels;
using TorvoDor.Views;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Diagnostics;

namespace TorvoDor;

public partial class App : Application
{
    /// <summary>
    /// These are assigned only in OnLaunched, so reading any of them before launch gives null
    /// despite the non-null type.
    /// </summary>
    public static DatabaseService Database { get; private set; } = null!;
    public static CredentialService Credentials { get; private set; } = null!;
    public static ClerkAuthService Auth { get; private set; } = null!;
    public static MeldelixAPIService Api { get; private set; } = null!;
    public static WebSocketService WebSocket { get; private set; } = null!;
    public static AudioCaptureService Audio { get; private set; } = null!;
    public static ShortcutService Shortcuts { get; private set; } = null!;
    public static IUpdateService UpdateSvc { get; private set; } = null!;
    /// <summary>
    /// Set to true by the update check's callback just before UpdateReadyChanged is raised, so
    /// listeners can read the flag when the event fires.
    /// </summary>
    public static bool UpdateReady { get; set; }
    public static event Action? UpdateReadyChanged;
    public static void NotifyUpdateReady() => UpdateReadyChanged?.Invoke();

    public static OverlayViewModel OverlayVM { get; private set; } = null!;
    public static CompletionViewModel CompletionVM { get; private set; } = null!;
    public static InterviewViewModel InterviewVM { get; private set; } = null!;
    public static SettingsViewModel SettingsVM { get; private set; } = null!;
    public static ChatsViewModel ChatsVM { get; private set; } = null!;
    public static SignInViewModel SignInVM { get; private set; } = null!;

    /// <summary>
    /// The saved theme for a window's root element; "System" and any other value follow Windows.
    /// </summary>
    public static ElementTheme WindowTheme => SettingsVM.Theme switch
    {
        "Light" => ElementTheme.Light,
        "Dark" => ElementTheme.Dark,
        _ => ElementTheme.Default
    };

    /// <summary>
    /// ShowPauseOrFinishDialogAsync clears this and raises PanelVisibilityChanged so the panel that
    /// hosts its dialog comes back into view.
    /// </summary>
    public static bool PanelManuallyDismissed { get; set; }
    public static event Action? PanelVisibilityChanged;
    public static void NotifyPanelVisibilityChanged() => PanelVisibilityChanged?.Invoke();

    /// <summary>
    /// The arguments are the bar's x, y, width and height in that order, matching the AppWindow
    /// position and size that ShowMainWindows sends.
    /// </summary>
    public static event Action<int, int, int, int>? OverlayBarPositionChanged;
    public static void NotifyOverlayBarMoved(int x, int y, int w, int h) =>
        OverlayBarPositionChanged?.Invoke(x, y, w, h);

    public static event Action<bool>? OverlayBarVisibilityChanged;
    public static void NotifyOverlayBarVisibility(bool visible) =>
        OverlayBarVisibilityChanged?.Invoke(visible);
    /// <summary>
    /// This returns false when no overlay exists, for example before sign-in or after sign-out
    /// clears the field.
    /// </summary>
    public static bool IsOverlayBarVisible() =>
        ((App)Current)._overlayWindow?.IsVisible() ?? false;

    public static bool IsResponsePanelVisible() =>
        ((App)Current)._responsePanelWindow?.IsPanelVisible() ?? false;

    public static bool IsOnboardingStripVisible() =>
        ((App)Current)._onboardingStripWindow?.IsStripVisible() ?? false;

    private OverlayWindow? _overlayWindow;
    private ResponsePanelWindow? _responsePanelWindow;
    private OnboardingStripWindow? _onboardingStripWindow;
    private DashboardWindow? _dashboardWindow;
    private SignInWindow? _signInWindow;
    private DispatcherQueue? _dispatcherQueue;

    public App()
    {
        InitializeComponent();
    }

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        // The UI thread's queue is captured here so the auth StateChanged handler can create and
        // close windows on this thread.
        _dispatcherQueue = DispatcherQueue.GetForCurrentThread();

        // Services
        Database = new DatabaseService();
        Credentials = new CredentialService();
        // A stored base_url that is empty or only whitespace counts as unset, and the built-in
        // default is used instead.
        string? savedBaseUrl = Database.GetSetting("base_url");
        string baseUrl;
        if (!string.IsNullOrWhiteSpace(savedBaseUrl))
        {
            baseUrl = savedBaseUrl;
        }
        else
        {
            baseUrl = "https://assistant-api.meldelix.example";
        }

        // A clerk_frontend_api setting points sign-in at another frontend API, such as the stand-in.
        var clerkConfig = Database.GetSetting("clerk_frontend_api") is { Length: > 0 } frontendApi
            ? new ClerkConfig(new Uri(frontendApi))
            : ClerkConfig.Parse("pk_live_YOUR_CLERK_PUBLISHABLE_KEY");
        // The same Credentials instance goes to both the client and the auth service, so tokens
        // they store are shared.
        var httpClient = ClerkClient.CreateHttpClient();
        var clerk = new ClerkClient(clerkConfig, httpClient, Credentials);
        Auth = new ClerkAuthService(clerk, Credentials);
        Api = new MeldelixAPIService(baseUrl, Auth);
        WebSocket = new WebSocketService { ApiService = Api, AuthService = Auth };
        Audio = new AudioCaptureService();
        Shortcuts = new ShortcutService();
        // Only Arm64 processes get the arm64 feed; x64 and every other architecture use the x64
        // feed.
        var platform = System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.Arm64
            ? "win-arm64"
            : "win-x64";
        UpdateSvc = new UpdateService($"https://meldelix-prod-windows-updates.example/{platform}/");
        // The check is not awaited, so launch continues while it runs and only the callback
        // reports a finished download.
        _ = UpdateSvc.CheckAndDownloadAsync(() =>
        {
            UpdateReady = true;
            App.NotifyUpdateReady();
        });

        // ViewModels
        OverlayVM = new OverlayViewModel(WebSocket, Audio);
        CompletionVM = new CompletionViewModel(WebSocket);
        InterviewVM = new InterviewViewModel(Api, WebSocket, Audio, Database);
        SettingsVM = new SettingsViewModel(Database, Credentials, WebSocket);
        ChatsVM = new ChatsViewModel(Database, WebSocket);
        SignInVM = new SignInViewModel(Auth);

        // Wire interview questions handler
        WebSocket.InterviewQuestions += raw => InterviewVM.HandleInterviewQuestions(raw);
        WebSocket.InterviewPlan += raw => InterviewVM.HandleInterviewPlan(raw);

        // A failed send is reported through the interview view model rather than escaping the
        // async handler.
        InterviewVM.ChatSubmitHandler = async (msg) => {
            try { await CompletionVM.SendMessageAsync(msg); }
            catch (Exception ex) { InterviewVM.ReportError($"Failed to send: {ex.Message}"); }
        };

        // Register meldelix:// custom URI scheme for deep linking
        RegisterUriScheme();

        // Deep link from cold-start command-line args (meldelix://interview/{id})
        string? deepLinkId = ParseDeepLinkFromArgs();

        // Auth routing: if signed out, show sign-in window instead of the overlay.
        // The overlay/panel/WS bring-up is deferred until sign-in succeeds.
        Auth.StateChanged += () =>
        {
            DebugLog($"Auth state changed: IsSignedIn={Auth.IsSignedIn}");
            // Window work is queued here because windows are created and closed on the UI thread;
            // if the queue is missing, the change is ignored.
            _dispatcherQueue?.TryEnqueue(() =>
            {
                if (Auth.IsSignedIn)
                    ShowMainWindows(baseUrl, deepLinkId);
                else
                    ShowSignInWindow();
            });
        };

        // This is the first routing decision; later changes are handled by the StateChanged
        // handler above.
        if (Auth.IsSignedIn)
        {
            DebugLog($"Startup: signed in as {Auth.UserEmail}");
            ShowMainWindows(baseUrl, deepLinkId);
        }
        else
        {
            DebugLog("Startup: not signed in — showing sign-in window");
            ShowSignInWindow();
        }
    }

    /// <summary>
    /// Materialize the overlay/panel windows and kick off the WS connect.
    /// Safe to call repeatedly (e.g. from StateChanged + init) — guards prevent
    /// duplicate windows.
    /// </summary>
    private void ShowMainWindows(string baseUrl, string? deepLinkId)
    {
        try
        {
            DebugLog("ShowMainWindows: creating overlay...");
            // A hidden overlay is replaced by a new one rather than re-shown. The old instance is
            // closed first, with the field cleared so its Closed handler keeps the other windows.
            if (_overlayWindow == null || !_overlayWindow.IsVisible())
            {
                // The old overlay is kept in a local variable so it can be closed after the field
                // is cleared. Its Closed handler then sees a different sender and does nothing.
                var hidden = _overlayWindow;
                _overlayWindow = null;
                try { hidden?.Close(); } catch { }
                _overlayWindow = new OverlayWindow();
                // Closing the bar while signed in closes the app's windows; on sign-out App closes
                // the bar itself and keeps the sign-in window.
                _overlayWindow.Closed += (sender, _) =>
                {
                    // The sender check ignores Closed events from replaced overlays, since the
                    // field no longer points at them.
                    if (!ReferenceEquals(sender, _overlayWindow) || !Auth.IsSignedIn) return;
                    _overlayWindow = null;
                    CloseAllWindows();
                };
                _overlayWindow.Activate();
            }

            DebugLog("ShowMainWindows: closing sign-in window...");
            // The overlay already exists at this point, so closing the sign-in window does not
            // leave the app without a window.
            try { _signInWindow?.Close(); } catch { }
            _signInWindow = null;

            DebugLog("ShowMainWindows: creating response panel...");
            // The panel is created only once, and later calls reuse it until sign-out clears the
            // field.
            if (_responsePanelWindow == null)
            {
                _responsePanelWindow = new ResponsePanelWindow();
                _responsePanelWindow.Activate();
                // The bar has already moved into place, so the new panel takes its bounds as a
                // move would give them.
                var bar = _overlayWindow.AppWindow;
                NotifyOverlayBarMoved(bar.Position.X, bar.Position.Y, bar.Size.Width, bar.Size.Height);
            }

            // The strip appears unless the setting is exactly "true"; a missing setting counts as
            // not seen.
            bool seen = Database.GetSetting("has_seen_onboarding_video") == "true";
            if (_onboardingStripWindow == null && !seen)
            {
                _onboardingStripWindow = new OnboardingStripWindow();
                _onboardingStripWindow.Activate();
            }

            // Each call starts a new connect on a thread-pool thread, and failures are only
            // written to the debug log.
            _ = Task.Run(async () =>
            {
                try
                {
                    DebugLog("About to call ConnectAsync...");
                    await WebSocket.ConnectAsync(baseUrl);
                    DebugLog("ConnectAsync returned OK");
                }
                catch (Exception ex) { DebugLog($"ConnectAsync THREW: {ex}"); }
            });

            if (!string.IsNullOrEmpty(deepLinkId))
                InterviewVM.HandleDeepLink(deepLinkId);
        }
        catch (Exception ex)
        {
            DebugLog($"ShowMainWindows CRASHED: {ex}");
        }
    }

    private void ShowSignInWindow()
    {
        // The socket is disconnected before the UI changes so no session traffic continues while
        // the user is signed out.
        WebSocket.Disconnect();
        SignInVM.ResetToEmail();
        // The sign-in window opens before the others close: closing the last window quits the app.
        if (_signInWindow == null)
        {
            _signInWindow = new SignInWindow(SignInVM);
            _signInWindow.Closed += (_, _) => _signInWindow = null;
            _signInWindow.Activate();
        }
        try { _onboardingStripWindow?.Close(); } catch { }
        _onboardingStripWindow = null;
        try { _responsePanelWindow?.Close(); } catch { }
        try { _dashboardWindow?.Close(); } catch { }
        try { _overlayWindow?.Close(); } catch { }
        // The fields are cleared after all Close calls. The overlay's Closed handler returns early
        // because the user is no longer signed in.
        _responsePanelWindow = null;
        _dashboardWindow = null;
        _overlayWindow = null;
    }

    private static void RegisterUriScheme()
    {
        try
        {
            // If the executable path cannot be found, no registration is written.
            var exePath = Process.GetCurrentProcess().MainModule?.FileName ?? "";
            if (string.IsNullOrEmpty(exePath)) return;
            // Writing under the current user's Classes key registers the scheme per user. The key
            // is rewritten on every launch, so it follows the executable's current path.
            using var key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\meldelix");
            key.SetValue("", "URL:Meldelix 10xRecruiter Protocol");
            // The empty "URL Protocol" value marks the key as a URL scheme handler, and "%1"
            // passes the full URI as the argument that ParseDeepLinkFromArgs reads.
            key.SetValue("URL Protocol", "");
            using var cmdKey = key.CreateSubKey(@"shell\open\command");
            cmdKey.SetValue("", $"\"{exePath}\" \"%1\"");
        }
        catch { }
    }

    /// <summary>
    /// An argument whose host is interview and whose path is /abc/ yields abc. A bare host has the
    /// path "/", which trims to empty and is skipped. The executable path in the argument list is
    /// skipped because it lacks the scheme prefix.
    /// </summary>
    private static string? ParseDeepLinkFromArgs()
    {
        foreach (var arg in Environment.GetCommandLineArgs())
        {
            if (!arg.StartsWith("meldelix://", StringComparison.OrdinalIgnoreCase)) continue;
            // A malformed argument that still starts with the scheme is skipped.
            if (!Uri.TryCreate(arg, UriKind.Absolute, out var uri)) continue;
            if (!uri.Host.Equals("interview", StringComparison.OrdinalIgnoreCase)) continue;
            var id = uri.AbsolutePath.Trim('/');
            if (!string.IsNullOrEmpty(id)) return id;
        }
        return null;
    }

    /// <summary>
    /// This returns "cancel" without showing anything when there is no panel or its content has no
    /// XamlRoot yet, because a ContentDialog needs a XamlRoot to display.
    /// </summary>
    public static async Task<string> ShowPauseOrFinishDialogAsync()
    {
        var root = ((App)Current)._responsePanelWindow?.Content?.XamlRoot;
        if (root == null) return "cancel";
        // A dismissed panel is shown first, so the dialog it hosts can be seen.
        PanelManuallyDismissed = false;
        NotifyPanelVisibilityChanged();

        var dialog = new ContentDialog
        {
            Title = "Pause or finish?",
            Content = "Pause keeps the session ready to resume.\nFinish ends the interview permanently.",
            PrimaryButtonText = "Pause",
            SecondaryButtonText = "Finish",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
            XamlRoot = root
        };

        // Closing the dialog by any means other than the Pause or Finish buttons maps to "cancel".
        var result = await dialog.ShowAsync();
        return result switch
        {
            ContentDialogResult.Primary => "pause",
            ContentDialogResult.Secondary => "finish",
            _ => "cancel"
        };
    }

    /// <summary>
    /// Each call reopens and appends to %LocalAppData%\TorvoDor\debug.log; errors are swallowed so
    /// logging cannot throw.
    /// </summary>
    internal static void DebugLog(string msg)
    {
        try
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorvoDor");
            Directory.CreateDirectory(dir);
            // Timestamps use local time with milliseconds, and each entry ends with a bare line
            // feed.
            File.AppendAllText(Path.Combine(dir, "debug.log"), $"[{DateTime.Now:HH:mm:ss.fff}] {msg}\n");
        }
        catch { }
    }

    /// <summary>
    /// The fields are not cleared here. When called from the overlay's Closed handler, the overlay
    /// field is already null, so that window is not closed twice.
    /// </summary>
    public void CloseAllWindows()
    {
        _signInWindow?.Close();
        _onboardingStripWindow?.Close();
        _responsePanelWindow?.Close();
        _dashboardWindow?.Close();
        _overlayWindow?.Close();
    }

    public static void ShowDashboard()
    {
        var app = (App)Current;
        // A missing or hidden dashboard is replaced by a new window; a visible one is only
        // activated so it comes to the front.
        if (app._dashboardWindow == null || !app._dashboardWindow.IsVisible())
        {
            app._dashboardWindow = new DashboardWindow();
            app._dashboardWindow.Activate();
            return;
        }

        app._dashboardWindow.Activate();
    }
}

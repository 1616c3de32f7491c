/*
 * Covers SettingsViewModel, OverlayViewModel and ShortcutService over a real WebSocketService and
 * DatabaseService. The reconnect test uses a 60-second delay so that the bar's countdown is still
 * running when the account page reconnects. It then checks that a reconnect after an explicit
 * Disconnect starts a fresh session instead of resuming. The other tests check that theme and bar
 * transparency persist with clamping, and that hotkey ids 1 to 3 map to three overlay actions.
 */
using TorvoDor.Services;
using TorvoDor.ViewModels;

namespace TorvoDor.Tests;

/// <summary>
/// The account and app settings pages' view model, the bar's toggles and the hotkeys, over the
/// program's own services.
/// </summary>
public class SettingsAndControlsTests(StubFixture stub) : IClassFixture<StubFixture>
{
    private async Task<WebSocketService> LinkAsync(int reconnectDelaySeconds)
    {
        var auth = await stub.SignedInAuthAsync();
        return new WebSocketService { ApiService = new MeldelixAPIService(stub.Server.BaseUrl, auth), AuthService = auth, ReconnectDelaySeconds = reconnectDelaySeconds };
    }

    [Fact]
    public async Task ReconnectFromTheAccountPageCutsTheBarsCountdownShort()
    {
        var ws = await LinkAsync(reconnectDelaySeconds: 60);
        var settings = new SettingsViewModel(new DatabaseService(StubFixture.TempDbPath()), new MemoryCredentials(), ws);
        var overlay = new OverlayViewModel(ws, new AudioCaptureService());
        await ws.ConnectAsync(stub.Server.BaseUrl);
        await StubFixture.Until(() => settings.IsConnected && overlay.IsConnected && ws.IsSessionReady);

        await stub.Server.Backend.DropConnectionsAsync();
        await StubFixture.Until(() => !settings.IsConnected && settings.IsReconnecting && overlay.IsReconnecting);
        // The countdown lies somewhere in 1 to 60 seconds when it is sampled.
        Assert.InRange(overlay.ReconnectCountdown, 1, 60);

        // A binary send while reconnecting is expected to throw InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => ws.SendBinaryAsync([1], 0x00));

        var sessions = new List<string>();
        ws.SessionResumed += (_, _) => sessions.Add("resumed");
        ws.SessionFresh += () => sessions.Add("fresh");
        // Reconnecting from the account page during the countdown is expected to resume the
        // existing session.
        await settings.ReconnectAsync();
        await StubFixture.Until(() => settings.IsConnected && overlay.IsConnected && !overlay.IsReconnecting && sessions.Count == 1);

        // Disconnect clears the connected, ready and reconnecting flags. The next ReconnectAsync
        // is then expected to start a fresh session, giving resumed, then fresh.
        ws.Disconnect();
        Assert.False(ws.IsConnected || ws.IsSessionReady || ws.IsReconnecting);
        await settings.ReconnectAsync();
        await StubFixture.Until(() => sessions.Count == 2);
        Assert.Equal(["resumed", "fresh"], sessions);
        ws.Disconnect();
    }

    [Fact]
    public async Task ThemeAndTransparencyAreSavedAndClampedForTheNextLaunch()
    {
        var ws = await LinkAsync(1);
        var db = new DatabaseService(StubFixture.TempDbPath());
        // 150 is clamped to 100, which gives a tint opacity of 1.0.
        var settings = new SettingsViewModel(db, new MemoryCredentials(), ws) { Theme = "Dark", BarTransparency = 150 };
        Assert.Equal(1f, settings.BarTintOpacity);

        var next = new SettingsViewModel(db, new MemoryCredentials(), ws);
        Assert.Equal(("Dark", 100), (next.Theme, next.BarTransparency));
        // A stored 10, below the allowed range, is read back as 20.
        db.SetSetting("bar_transparency", "10");
        Assert.Equal(20, new SettingsViewModel(db, new MemoryCredentials(), ws).BarTransparency);
    }

    [Fact]
    public void HotKeysRaiseTheActionsTheOverlayWires()
    {
        var shortcuts = new ShortcutService();
        var raised = new List<string>();
        shortcuts.TogglePanelRequested += () => raised.Add("panel");
        shortcuts.NextQuestionRequested += () => raised.Add("next");
        shortcuts.PreviousQuestionRequested += () => raised.Add("previous");
        // Ids 1, 2 and 3 are handled and raise panel, next and previous in that order; id 4 is not
        // handled.
        Assert.True(shortcuts.HandleHotKey(1) && shortcuts.HandleHotKey(2) && shortcuts.HandleHotKey(3));
        Assert.False(shortcuts.HandleHotKey(4));
        Assert.Equal(["panel", "next", "previous"], raised);
    }
}

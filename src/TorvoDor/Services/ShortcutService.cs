using System.Runtime.InteropServices;

namespace TorvoDor.Services;

/// <summary>
/// System-wide hotkeys for actions the windows already offer: Ctrl+Alt+H shows or hides the
/// response panel, Ctrl+Alt+N and Ctrl+Alt+P go to the next and previous question. The overlay
/// attaches it to its window, whose messages then carry WM_HOTKEY here, and wires the events.
/// </summary>
public class ShortcutService
{
    private const int WM_HOTKEY = 0x0312;
    private const uint MOD_ALT = 0x1, MOD_CONTROL = 0x2, MOD_NOREPEAT = 0x4000;
    private const int TogglePanelId = 1, NextQuestionId = 2, PreviousQuestionId = 3;

    private delegate IntPtr SubclassProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, UIntPtr id, UIntPtr data);

    private SubclassProc? _proc;
    private IntPtr _hwnd;

    public event Action? TogglePanelRequested;
    public event Action? NextQuestionRequested;
    public event Action? PreviousQuestionRequested;

    /// <summary>
    /// Registers the hotkeys for the window. A key another program holds is skipped.
    /// </summary>
    public void Attach(IntPtr hwnd)
    {
        Detach();
        _hwnd = hwnd;
        _proc = (hWnd, msg, wParam, lParam, _, _) =>
            msg == WM_HOTKEY && HandleHotKey((int)wParam) ? IntPtr.Zero : DefSubclassProc(hWnd, msg, wParam, lParam);
        SetWindowSubclass(hwnd, _proc, UIntPtr.Zero, UIntPtr.Zero);
        RegisterHotKey(hwnd, TogglePanelId, MOD_CONTROL | MOD_ALT | MOD_NOREPEAT, 'H');
        RegisterHotKey(hwnd, NextQuestionId, MOD_CONTROL | MOD_ALT | MOD_NOREPEAT, 'N');
        RegisterHotKey(hwnd, PreviousQuestionId, MOD_CONTROL | MOD_ALT | MOD_NOREPEAT, 'P');
    }

    /// <summary>
    /// Releases the hotkeys; called when the overlay closes.
    /// </summary>
    public void Detach()
    {
        if (_hwnd == IntPtr.Zero || _proc == null) return;
        UnregisterHotKey(_hwnd, TogglePanelId);
        UnregisterHotKey(_hwnd, NextQuestionId);
        UnregisterHotKey(_hwnd, PreviousQuestionId);
        RemoveWindowSubclass(_hwnd, _proc, UIntPtr.Zero);
        _hwnd = IntPtr.Zero;
        _proc = null;
    }

    /// <summary>
    /// Raises the event of the hotkey with the id; false for an id that isn't one of these.
    /// </summary>
    internal bool HandleHotKey(int id)
    {
        switch (id)
        {
            case TogglePanelId: TogglePanelRequested?.Invoke(); return true;
            case NextQuestionId: NextQuestionRequested?.Invoke(); return true;
            case PreviousQuestionId: PreviousQuestionRequested?.Invoke(); return true;
            default: return false;
        }
    }

    [DllImport("user32.dll")]
    private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint modifiers, uint vk);

    [DllImport("user32.dll")]
    private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

    [DllImport("comctl32.dll")]
    private static extern bool SetWindowSubclass(IntPtr hWnd, SubclassProc proc, UIntPtr id, UIntPtr data);

    [DllImport("comctl32.dll")]
    private static extern bool RemoveWindowSubclass(IntPtr hWnd, SubclassProc proc, UIntPtr id);

    [DllImport("comctl32.dll")]
    private static extern IntPtr DefSubclassProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
}

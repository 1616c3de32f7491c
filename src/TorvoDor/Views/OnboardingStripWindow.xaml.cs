using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;

namespace TorvoDor.Views;

/// <summary>
/// A strip shown until has_seen_onboarding_video is "true"; dismissing it saves that and closes it.
/// </summary>
public sealed partial class OnboardingStripWindow : Window
{
    private bool _closed;

    public OnboardingStripWindow()
    {
        InitializeComponent();
        if (AppWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.IsAlwaysOnTop = true;
            presenter.SetBorderAndTitleBar(true, false);
        }
        var area = DisplayArea.Primary.WorkArea;
        AppWindow.MoveAndResize(new Windows.Graphics.RectInt32(area.X + (area.Width - 720) / 2, area.Y + area.Height - 96, 720, 64));
        Closed += (_, _) => _closed = true;
    }

    /// <summary>
    /// False once closed or hidden.
    /// </summary>
    public bool IsStripVisible() => !_closed && AppWindow.IsVisible;

    private void DismissButton_Click(object sender, RoutedEventArgs e)
    {
        App.Database.SetSetting("has_seen_onboarding_video", "true");
        Close();
    }
}

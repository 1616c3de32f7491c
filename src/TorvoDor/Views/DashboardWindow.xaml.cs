using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using TorvoDor.Views.Pages;

namespace TorvoDor.Views;

/// <summary>
/// The dashboard: a NavigationView over the account, app settings, audio and chats pages.
/// </summary>
public sealed partial class DashboardWindow : Window
{
    private bool _closed;

    public DashboardWindow()
    {
        InitializeComponent();
        AppWindow.Resize(new Windows.Graphics.SizeInt32(900, 640));
        // The theme set on the App page applies here too, as it changes.
        System.ComponentModel.PropertyChangedEventHandler theme = (_, _) => DispatcherQueue.TryEnqueue(ApplyTheme);
        App.SettingsVM.PropertyChanged += theme;
        Closed += (_, _) =>
        {
            _closed = true;
            App.SettingsVM.PropertyChanged -= theme;
        };
        ApplyTheme();
        ContentFrame.Navigate(typeof(AccountPage));
    }

    private void ApplyTheme()
    {
        if (!_closed) Navigation.RequestedTheme = App.WindowTheme;
    }

    /// <summary>
    /// False once closed or hidden.
    /// </summary>
    public bool IsVisible() => !_closed && AppWindow.IsVisible;

    private void Navigation_SelectionChanged(NavigationView sender, NavigationViewSelectionChangedEventArgs args)
    {
        var page = (args.SelectedItem as NavigationViewItem)?.Tag switch
        {
            "App" => typeof(AppSettingsPage),
            "Audio" => typeof(AudioSettingsPage),
            "Chats" => typeof(ChatsPage),
            _ => typeof(AccountPage)
        };
        if (ContentFrame.CurrentSourcePageType != page) ContentFrame.Navigate(page);
    }
}

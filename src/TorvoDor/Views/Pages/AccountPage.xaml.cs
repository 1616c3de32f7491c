using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using TorvoDor.ViewModels;

namespace TorvoDor.Views.Pages;

/// <summary>
/// The signed-in email, the link's state with reconnect, and sign out.
/// </summary>
public sealed partial class AccountPage : Page
{
    public SettingsViewModel ViewModel => App.SettingsVM;

    public AccountPage()
    {
        InitializeComponent();
        EmailText.Text = $"Signed in as {App.Auth.UserEmail}";
        // The link's state changes on the thread pool, so bindings refresh on this page's queue.
        PropertyChangedEventHandler refresh = (_, _) => DispatcherQueue.TryEnqueue(Bindings.Update);
        ViewModel.PropertyChanged += refresh;
        Unloaded += (_, _) => ViewModel.PropertyChanged -= refresh;
    }

    private async void ReconnectButton_Click(object sender, RoutedEventArgs e) => await ViewModel.ReconnectAsync();

    /// <summary>
    /// Auth.StateChanged then takes the app back to the sign-in window.
    /// </summary>
    private async void SignOutButton_Click(object sender, RoutedEventArgs e) => await App.Auth.SignOutAsync();
}

using Microsoft.UI.Xaml;
using TorvoDor.ViewModels;

namespace TorvoDor.Views;

/// <summary>
/// The email-code sign-in, one panel per phase. Each step is awaited here under the UI thread's
/// synchronization context, which Program installs, so its view model changes on the UI thread.
/// </summary>
public sealed partial class SignInWindow : Window
{
    public SignInViewModel ViewModel { get; }

    public SignInWindow(SignInViewModel viewModel)
    {
        ViewModel = viewModel;
        InitializeComponent();
        AppWindow.Resize(new Windows.Graphics.SizeInt32(480, 520));
    }

    private async void SendCodeButton_Click(object sender, RoutedEventArgs e) => await ViewModel.SubmitEmailAsync();

    private async void SignInButton_Click(object sender, RoutedEventArgs e) => await ViewModel.SubmitCodeAsync();

    private void BackButton_Click(object sender, RoutedEventArgs e) => ViewModel.ResetToEmail();
}

using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.ViewModels;

/// <summary>
/// The sign-in window's steps: Email (ask for the address), Code (ask for the mailed code) and
/// NoAccount (the service doesn't know the address). Errors stay in the current phase as
/// ErrorMessage.
/// </summary>
public class SignInViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly ClerkAuthService _auth;

    private SignInPhase _phase = SignInPhase.Email;
    private string _email = "";
    private string _code = "";
    private bool _isBusy;
    private string? _errorMessage;

    public SignInPhase Phase
    {
        get => _phase;
        private set
        {
            _phase = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(IsEmailPhase));
            OnPropertyChanged(nameof(IsCodePhase));
            OnPropertyChanged(nameof(IsNoAccountPhase));
        }
    }

    public bool IsEmailPhase => Phase == SignInPhase.Email;
    public bool IsCodePhase => Phase == SignInPhase.Code;
    public bool IsNoAccountPhase => Phase == SignInPhase.NoAccount;

    public string Email
    {
        get => _email;
        set { _email = value; OnPropertyChanged(); }
    }

    public string Code
    {
        get => _code;
        set { _code = value; OnPropertyChanged(); }
    }

    public bool IsBusy
    {
        get => _isBusy;
        private set { _isBusy = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsIdle)); }
    }

    public bool IsIdle => !IsBusy;

    public string? ErrorMessage
    {
        get => _errorMessage;
        private set { _errorMessage = value; OnPropertyChanged(); OnPropertyChanged(nameof(HasError)); }
    }

    public bool HasError => !string.IsNullOrEmpty(ErrorMessage);

    public SignInViewModel(ClerkAuthService auth)
    {
        _auth = auth;
    }

    /// <summary>
    /// Asks the service to mail a code and moves to Code, or to NoAccount when it doesn't know the
    /// address. An empty address is refused here and nothing is sent.
    /// </summary>
    public async Task SubmitEmailAsync()
    {
        var email = Email.Trim();
        if (string.IsNullOrEmpty(email))
        {
            ErrorMessage = "Enter your email address.";
            return;
        }
        await RunAsync(async () =>
        {
            try
            {
                await _auth.StartEmailSignInAsync(email);
                Code = "";
                Phase = SignInPhase.Code;
            }
            catch (ClerkApiException ex) when (ex.HasErrorCode("form_identifier_not_found"))
            {
                Phase = SignInPhase.NoAccount;
            }
        });
    }

    /// <summary>
    /// Signs in with the mailed code; the auth service's StateChanged then routes the app. A wrong
    /// code shows the error and stays in Code. An empty code is refused here and nothing is sent.
    /// </summary>
    public async Task SubmitCodeAsync()
    {
        var code = Code.Trim();
        if (string.IsNullOrEmpty(code))
        {
            ErrorMessage = "Enter the code from the email.";
            return;
        }
        await RunAsync(() => _auth.CompleteEmailSignInAsync(code));
    }

    /// <summary>
    /// Back to the first step, with the code and any error cleared.
    /// </summary>
    public void ResetToEmail()
    {
        Code = "";
        ErrorMessage = null;
        Phase = SignInPhase.Email;
    }

    private async Task RunAsync(Func<Task> action)
    {
        IsBusy = true;
        ErrorMessage = null;
        try { await action(); }
        catch (Exception ex) { ErrorMessage = ex.Message; }
        finally { IsBusy = false; }
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
}

using TorvoDor.Models;

namespace TorvoDor.Services;

/// <summary>
/// The signed-in state over ClerkClient. The session id and email are kept through
/// CredentialService, so a new instance over the same credentials starts signed in. StateChanged
/// is raised on each sign-in and sign-out, from whatever thread finished the call.
/// </summary>
public class ClerkAuthService
{
    private readonly ClerkClient _clerk;
    private readonly CredentialService _credentials;
    private ClerkSignIn? _pendingSignIn;
    private string? _pendingEmail;

    public event Action? StateChanged;

    public ClerkAuthService(ClerkClient clerk, CredentialService credentials)
    {
        _clerk = clerk;
        _credentials = credentials;
    }

    public bool IsSignedIn => _credentials.Get(ClerkConstants.VaultSessionId) != null;

    public string? UserEmail => _credentials.Get(ClerkConstants.VaultUserEmail);

    /// <summary>
    /// Starts a sign-in for the address and has the code mailed to it. Throws ClerkApiException
    /// when the service refuses, for example form_identifier_not_found for an unknown address.
    /// </summary>
    public async Task StartEmailSignInAsync(string email)
    {
        var result = await _clerk.CreateSignInAsync(email);
        _pendingSignIn = await _clerk.PrepareEmailCodeAsync(result.SignIn);
        _pendingEmail = email;
    }

    /// <summary>
    /// Completes the started sign-in with the mailed code, keeps the session and raises
    /// StateChanged. A wrong code throws ClerkApiException and leaves the sign-in pending.
    /// </summary>
    public async Task CompleteEmailSignInAsync(string code)
    {
        var pending = _pendingSignIn ?? throw new InvalidOperationException("No sign-in was started.");
        var signIn = await _clerk.AttemptEmailCodeAsync(pending.Id, code);
        if (signIn.Status != "complete" || signIn.CreatedSessionId == null)
            throw new InvalidOperationException("The sign-in did not complete.");
        _credentials.Save(ClerkConstants.VaultSessionId, signIn.CreatedSessionId);
        _credentials.Save(ClerkConstants.VaultUserEmail, _pendingEmail ?? "");
        _pendingSignIn = null;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// A fresh session token for the backend, or null when signed out.
    /// </summary>
    public async Task<string?> GetSessionTokenAsync()
    {
        var sessionId = _credentials.Get(ClerkConstants.VaultSessionId);
        if (sessionId == null) return null;
        return (await _clerk.GetSessionTokenAsync(sessionId)).Jwt;
    }

    /// <summary>
    /// Ends the session on the service where it can, forgets it here either way, and raises
    /// StateChanged.
    /// </summary>
    public async Task SignOutAsync()
    {
        var sessionId = _credentials.Get(ClerkConstants.VaultSessionId);
        if (sessionId != null)
        {
            try { await _clerk.EndSessionAsync(sessionId); }
            catch (Exception ex) { Console.WriteLine($"[Auth] Ending the session failed: {ex.Message}"); }
        }
        _credentials.Remove(ClerkConstants.VaultSessionId);
        _credentials.Remove(ClerkConstants.VaultUserEmail);
        StateChanged?.Invoke();
    }
}

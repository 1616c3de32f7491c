namespace TorvoDor.Services;

/// <summary>
/// The assistant backend's HTTP side, called with the signed-in user's token. The live link
/// (WebSocketService) calls no HTTP route, so for now it holds only the backend's address, which
/// ManualReconnect falls back to, and the sign-in whose token such calls would carry.
/// </summary>
public class MeldelixAPIService(string baseUrl, ClerkAuthService auth)
{
    /// <summary>
    /// The backend's address (the base_url setting, else the built-in one), as App passed it.
    /// </summary>
    public string BaseUrl { get; } = baseUrl;

    /// <summary>
    /// The sign-in that gives the user's token.
    /// </summary>
    public ClerkAuthService Auth { get; } = auth;
}

using System.Text;

namespace TorvoDor.Services;

/// <summary>
/// Where the sign-in service's frontend API is. A publishable key names it (pk_live_ or pk_test_,
/// then the base64 of the host with a trailing '$'); the base-address constructor points it
/// anywhere else, such as a stand-in on 127.0.0.1.
/// </summary>
public class ClerkConfig
{
    /// <summary>
    /// The frontend API's base address; null when the key did not decode.
    /// </summary>
    public Uri? FrontendApi { get; }

    /// <summary>
    /// True for a pk_test key, whose API asks for a dev-browser token on every call.
    /// </summary>
    public bool IsDevelopment { get; }

    /// <summary>
    /// Why the key did not decode; null when FrontendApi is set.
    /// </summary>
    public string? Error { get; }

    public ClerkConfig(Uri frontendApi, bool isDevelopment = false)
    {
        FrontendApi = frontendApi;
        IsDevelopment = isDevelopment;
    }

    private ClerkConfig(string error)
    {
        Error = error;
    }

    /// <summary>
    /// Never throws: a key that doesn't decode gives a config whose Error says so, so the app still
    /// starts and the sign-in attempt shows the error.
    /// </summary>
    public static ClerkConfig Parse(string publishableKey)
    {
        var isDevelopment = publishableKey.StartsWith("pk_test_", StringComparison.Ordinal);
        if (!isDevelopment && !publishableKey.StartsWith("pk_live_", StringComparison.Ordinal))
            return new ClerkConfig("The publishable key must start with pk_live_ or pk_test_.");
        try
        {
            var encoded = publishableKey[8..];
            encoded = encoded.PadRight(encoded.Length + (4 - encoded.Length % 4) % 4, '=');
            var host = Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
            if (!host.EndsWith('$') || Uri.CheckHostName(host.TrimEnd('$').Split(':')[0]) == UriHostNameType.Unknown)
                return new ClerkConfig("The publishable key does not name a sign-in host.");
            return new ClerkConfig(new Uri($"https://{host.TrimEnd('$')}/"), isDevelopment);
        }
        catch (FormatException)
        {
            return new ClerkConfig("The publishable key is not valid base64.");
        }
    }
}

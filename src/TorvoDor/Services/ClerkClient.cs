using System.Text.Json;
using TorvoDor.Models;

namespace TorvoDor.Services;

/// <summary>
/// The email-code sign-in over the sign-in service's frontend API. The client token that the API
/// hands back (and, for a pk_test key, the dev-browser token) is kept through CredentialService and
/// sent on every call, so the API knows this client across launches.
/// </summary>
public class ClerkClient
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
    };

    private readonly ClerkConfig _config;
    private readonly HttpClient _http;
    private readonly CredentialService _credentials;

    public ClerkClient(ClerkConfig config, HttpClient http, CredentialService credentials)
    {
        _config = config;
        _http = http;
        _credentials = credentials;
    }

    /// <summary>
    /// The HttpClient the app hands to the constructor.
    /// </summary>
    public static HttpClient CreateHttpClient() => new() { Timeout = TimeSpan.FromSeconds(30) };

    /// <summary>
    /// Starts a sign-in for the email address. An address the service doesn't know throws
    /// ClerkApiException with the code form_identifier_not_found.
    /// </summary>
    public async Task<ClerkSignInResult> CreateSignInAsync(string email)
    {
        var (response, clientToken) = await PostAsync("v1/client/sign_ins", new() { ["identifier"] = email });
        return new ClerkSignInResult { SignIn = Read<ClerkSignIn>(response), ClientToken = clientToken };
    }

    /// <summary>
    /// Has the service mail a code to the address of the sign-in's email_code factor.
    /// </summary>
    public async Task<ClerkSignIn> PrepareEmailCodeAsync(ClerkSignIn signIn)
    {
        var factor = signIn.SupportedFirstFactors.FirstOrDefault(f => f.Strategy == "email_code")
            ?? throw new ClerkApiException([new ClerkError("strategy_for_user_invalid", "This account can't sign in with an email code.", "")]);
        var (response, _) = await PostAsync($"v1/client/sign_ins/{signIn.Id}/prepare_first_factor",
            new() { ["strategy"] = "email_code", ["email_address_id"] = factor.EmailAddressId ?? "" });
        return Read<ClerkSignIn>(response);
    }

    /// <summary>
    /// Sends the mailed code; a complete sign-in carries the new session's id.
    /// </summary>
    public async Task<ClerkSignIn> AttemptEmailCodeAsync(string signInId, string code)
    {
        var (response, _) = await PostAsync($"v1/client/sign_ins/{signInId}/attempt_first_factor",
            new() { ["strategy"] = "email_code", ["code"] = code });
        return Read<ClerkSignIn>(response);
    }

    /// <summary>
    /// A short-lived token for the session, which the backend takes as the user's credential.
    /// </summary>
    public async Task<ClerkSessionTokenResult> GetSessionTokenAsync(string sessionId)
    {
        var (body, _) = await PostAsync($"v1/client/sessions/{sessionId}/tokens", new());
        return body.Deserialize<ClerkSessionTokenResult>(Json) ?? new ClerkSessionTokenResult();
    }

    /// <summary>
    /// Ends the session on the service.
    /// </summary>
    public Task EndSessionAsync(string sessionId) => PostAsync($"v1/client/sessions/{sessionId}/end", new());

    private static T Read<T>(JsonElement body) where T : new() =>
        body.TryGetProperty("response", out var response) ? response.Deserialize<T>(Json) ?? new T() : new T();

    private async Task<(JsonElement Body, string? ClientToken)> PostAsync(string path, Dictionary<string, string> form)
    {
        var baseUri = _config.FrontendApi ?? throw new ClerkApiException([new ClerkError("config_invalid", _config.Error ?? "Sign-in is not configured.", "")]);
        var query = "_is_native=1";
        if (_config.IsDevelopment)
            query += "&__clerk_db_jwt=" + Uri.EscapeDataString(await GetDevBrowserTokenAsync(baseUri));
        using var request = new HttpRequestMessage(HttpMethod.Post, new Uri(baseUri, $"{path}?{query}"))
        {
            Content = new FormUrlEncodedContent(form)
        };
        var clientToken = _credentials.Get(ClerkConstants.VaultClientToken);
        if (clientToken != null) request.Headers.TryAddWithoutValidation("Authorization", clientToken);

        using var response = await _http.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        var body = string.IsNullOrWhiteSpace(text) ? default : JsonSerializer.Deserialize<JsonElement>(text);
        if (!response.IsSuccessStatusCode)
        {
            var errors = body.ValueKind == JsonValueKind.Object && body.TryGetProperty("errors", out var e)
                ? e.Deserialize<List<ClerkError>>(Json) ?? []
                : [];
            if (errors.Count == 0) errors.Add(new ClerkError("http_error", $"Sign-in service answered {(int)response.StatusCode}.", ""));
            throw new ClerkApiException(errors);
        }

        string? newToken = response.Headers.TryGetValues("Authorization", out var values) ? values.FirstOrDefault() : null;
        if (!string.IsNullOrEmpty(newToken)) _credentials.Save(ClerkConstants.VaultClientToken, newToken);
        return (body, newToken);
    }

    /// <summary>
    /// A pk_test API identifies the browser by a dev-browser token, fetched once and then kept.
    /// </summary>
    private async Task<string> GetDevBrowserTokenAsync(Uri baseUri)
    {
        var saved = _credentials.Get(ClerkConstants.VaultDevBrowserJwt);
        if (saved != null) return saved;
        using var response = await _http.PostAsync(new Uri(baseUri, "v1/dev_browser"), null);
        response.EnsureSuccessStatusCode();
        var body = JsonSerializer.Deserialize<JsonElement>(await response.Content.ReadAsStringAsync());
        var token = body.GetProperty("token").GetString() ?? "";
        _credentials.Save(ClerkConstants.VaultDevBrowserJwt, token);
        return token;
    }
}

using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace TorvoDor.Stubs;

/// <summary>
/// Stand-in for the sign-in service's frontend API routes that ClerkClient calls: email sign-ins
/// for the addresses it was started with, a random code "mailed" per sign-in (printed to the
/// console and kept for tests), sessions, and their tokens. Each sign-in and session belongs to the
/// client token (the Authorization header) that its sign-in was answered with; a call to it that
/// comes without that token is refused as not found.
/// </summary>
public sealed class SignInStub
{
    private readonly HashSet<string> _emails;
    private readonly ConcurrentDictionary<string, (string Email, string? Code, string Client)> _signIns = new();
    private readonly ConcurrentDictionary<string, (string Email, string Client)> _sessions = new();
    private readonly ConcurrentDictionary<string, string> _tokens = new();
    private readonly ConcurrentDictionary<string, string> _lastCodes = new();

    public SignInStub(IEnumerable<string> emails)
    {
        _emails = new HashSet<string>(emails, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The last code mailed to the address, or null.
    /// </summary>
    public string? LastCode(string email) => _lastCodes.GetValueOrDefault(email.ToLowerInvariant());

    /// <summary>
    /// The email of the live session that the token was issued for, or null.
    /// </summary>
    public string? EmailForToken(string token) =>
        _tokens.TryGetValue(token, out var sessionId) && _sessions.TryGetValue(sessionId, out var session) ? session.Email : null;

    public void Map(WebApplication app)
    {
        app.MapPost("/v1/dev_browser", () => Results.Json(new { token = NewId("dvb") }));

        app.MapPost("/v1/client/sign_ins", (HttpContext ctx) =>
        {
            var email = ctx.Request.Form["identifier"].ToString();
            if (!_emails.Contains(email))
                return Error("form_identifier_not_found", "Couldn't find your account.");
            var id = NewId("sia");
            var client = ctx.Request.Headers.Authorization.ToString() is { Length: > 0 } token ? token : NewId("client");
            _signIns[id] = (email, null, client);
            ctx.Response.Headers.Authorization = client;
            return SignIn(id, "needs_first_factor", null);
        });

        app.MapPost("/v1/client/sign_ins/{id}/prepare_first_factor", (string id, HttpContext ctx) =>
        {
            if (!_signIns.TryGetValue(id, out var signIn) || !From(ctx, signIn.Client)) return Error("resource_not_found", "No such sign-in.", 404);
            if (ctx.Request.Form["strategy"] != "email_code") return Error("strategy_for_user_invalid", "Only email_code is offered.");
            var code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
            _signIns[id] = signIn with { Code = code };
            _lastCodes[signIn.Email.ToLowerInvariant()] = code;
            Console.WriteLine($"[sign-in stand-in] code for {signIn.Email}: {code}");
            return SignIn(id, "needs_first_factor", null);
        });

        app.MapPost("/v1/client/sign_ins/{id}/attempt_first_factor", (string id, HttpContext ctx) =>
        {
            if (!_signIns.TryGetValue(id, out var signIn) || !From(ctx, signIn.Client)) return Error("resource_not_found", "No such sign-in.", 404);
            if (signIn.Code == null || ctx.Request.Form["code"] != signIn.Code)
                return Error("form_code_incorrect", "Incorrect code.");
            _signIns.TryRemove(id, out _);
            var sessionId = NewId("sess");
            _sessions[sessionId] = (signIn.Email, signIn.Client);
            return SignIn(id, "complete", sessionId);
        });

        app.MapPost("/v1/client/sessions/{id}/tokens", (string id, HttpContext ctx) =>
        {
            if (!_sessions.TryGetValue(id, out var session) || !From(ctx, session.Client)) return Error("session_not_found", "The session has ended.", 404);
            var jwt = NewId("jwt");
            _tokens[jwt] = id;
            return Results.Json(new { jwt });
        });

        app.MapPost("/v1/client/sessions/{id}/end", (string id, HttpContext ctx) =>
            _sessions.TryGetValue(id, out var session) && From(ctx, session.Client) && _sessions.TryRemove(id, out _) ? Results.Json(new { response = new { id, status = "ended" } }) : Error("session_not_found", "No such session.", 404));
    }

    private static bool From(HttpContext ctx, string client) => ctx.Request.Headers.Authorization == client;

    private static IResult SignIn(string id, string status, string? sessionId) => Results.Json(new
    {
        response = new
        {
            id,
            status,
            created_session_id = sessionId,
            supported_first_factors = new[] { new { strategy = "email_code", email_address_id = "idn_" + id } }
        }
    });

    private static IResult Error(string code, string message, int status = 422) =>
        Results.Json(new { errors = new[] { new { code, message, long_message = message } } }, statusCode: status);

    private static string NewId(string prefix) => $"{prefix}_{Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant()}";
}

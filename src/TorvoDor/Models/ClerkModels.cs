/*
 * Shapes for Clerk sign-in results, client tokens and session JWTs, plus an exception that carries
 * Clerk's error list.
 */
namespace TorvoDor.Models;

public record ClerkError(
    string Code,
    string Message,
    string LongMessage);

public class ClerkApiException : Exception
{
    public List<ClerkError> Errors { get; }

    public ClerkApiException(List<ClerkError> errors)
        : base(errors.FirstOrDefault()?.Message ?? "Clerk API error")
    {
        Errors = errors;
    }

    /// <summary>
    /// Matching ignores case, and an empty error list always yields false.
    /// </summary>
    public bool HasErrorCode(string code) =>
        Errors.Any(e => e.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
}

public class ClerkSignIn
{
    public string Id { get; init; } = "";
    public string Status { get; init; } = "";
    public string? CreatedSessionId { get; init; }
    public List<ClerkFirstFactor> SupportedFirstFactors { get; init; } = new();
}

public class ClerkFirstFactor
{
    public string Strategy { get; init; } = "";
    public string? EmailAddressId { get; init; }
}

public class ClerkSignInResult
{
    public ClerkSignIn SignIn { get; init; } = new();
    public string? ClientToken { get; init; }
}

public class ClerkSessionTokenResult
{
    public string Jwt { get; init; } = "";
}

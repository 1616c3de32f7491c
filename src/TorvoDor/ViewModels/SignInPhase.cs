/*
 * Names the phases of sign-in: email, code and no account.
 */
namespace TorvoDor.ViewModels;

public enum SignInPhase
{
    Email,
    Code,
    NoAccount
}

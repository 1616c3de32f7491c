/*
 * Holds Clerk constants: the publishable key and the names of vault entries.
 */
namespace TorvoDor.Services;

public static class ClerkConstants
{
    public const string PublishableKey = "pk_live_YOUR_PUBLISHABLE_KEY";

    /// <summary>
    /// Each of these is the name a stored value is kept under, not the value itself.
    /// </summary>
    public const string VaultClientToken = "Meldelix_ClerkClientToken";
    public const string VaultSessionId = "Meldelix_ClerkSessionId";
    public const string VaultUserEmail = "Meldelix_ClerkUserEmail";
    public const string VaultDevBrowserJwt = "Meldelix_ClerkDevBrowserJwt";
}

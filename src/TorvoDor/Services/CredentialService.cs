using Windows.Security.Credentials;

namespace TorvoDor.Services;

/// <summary>
/// Keeps the sign-in secrets in the Windows credential vault, one entry per ClerkConstants.Vault*
/// name under the resource "TorvoDor". The vault calls are virtual, so a replacement can keep the
/// values elsewhere where there is no vault.
/// </summary>
public class CredentialService
{
    private const string Resource = "TorvoDor";

    /// <summary>
    /// Gives the value saved under the name, or null when there is none.
    /// </summary>
    public virtual string? Get(string name)
    {
        try
        {
            var credential = new PasswordVault().Retrieve(Resource, name);
            credential.RetrievePassword();
            return credential.Password;
        }
        catch
        {
            // Retrieve throws when no entry exists.
            return null;
        }
    }

    /// <summary>
    /// Saves the value under the name, replacing an earlier one.
    /// </summary>
    public virtual void Save(string name, string value)
    {
        Remove(name);
        new PasswordVault().Add(new PasswordCredential(Resource, name, value));
    }

    /// <summary>
    /// Removes the value saved under the name; a missing entry is not an error.
    /// </summary>
    public virtual void Remove(string name)
    {
        try
        {
            var vault = new PasswordVault();
            vault.Remove(vault.Retrieve(Resource, name));
        }
        catch
        {
            // Nothing saved under this name.
        }
    }
}

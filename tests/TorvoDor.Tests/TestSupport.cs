using TorvoDor.Services;
using TorvoDor.Stubs;

namespace TorvoDor.Tests;

/// <summary>
/// CredentialService with the Windows vault calls replaced by a dictionary.
/// </summary>
public class MemoryCredentials : CredentialService
{
    public Dictionary<string, string> Values { get; } = new();
    public override string? Get(string name) => Values.GetValueOrDefault(name);
    public override void Save(string name, string value) => Values[name] = value;
    public override void Remove(string name) => Values.Remove(name);
}

/// <summary>
/// The stand-in on a free loopback port, knowing one interviewer's address, and the program's
/// sign-in chain joined to it as App joins it.
/// </summary>
public sealed class StubFixture : IAsyncLifetime
{
    public const string Email = "interviewer@example.com";
    public StubServer Server { get; private set; } = null!;

    public async Task InitializeAsync() => Server = await StubServer.StartAsync(0, [Email]);

    public async Task DisposeAsync() => await Server.DisposeAsync();

    public ClerkAuthService NewAuth(CredentialService credentials) =>
        new(new ClerkClient(new ClerkConfig(new Uri(Server.BaseUrl + "/")), ClerkClient.CreateHttpClient(), credentials), credentials);

    /// <summary>
    /// Signs in through the stand-in the way the sign-in window does, with the code it mailed.
    /// </summary>
    public async Task<ClerkAuthService> SignedInAuthAsync(CredentialService? credentials = null)
    {
        var auth = NewAuth(credentials ?? new MemoryCredentials());
        await auth.StartEmailSignInAsync(Email);
        await auth.CompleteEmailSignInAsync(Server.SignIn.LastCode(Email)!);
        return auth;
    }

    /// <summary>
    /// Waits until the condition holds, failing after 10 s.
    /// </summary>
    public static async Task Until(Func<bool> condition)
    {
        for (var waited = 0; !condition(); waited += 20)
        {
            Assert.True(waited < 10_000, "timed out");
            await Task.Delay(20);
        }
    }

    public static string TempDbPath() => Path.Combine(Path.GetTempPath(), $"torvodor-test-{Guid.NewGuid():N}.db");
}

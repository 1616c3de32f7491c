/*
 * Drives the sign-in view model through the email-then-code flow against the shared local test
 * server from StubFixture, checking phase, error message and signed-in state after each step. Each
 * test builds its own auth service over its own MemoryCredentials, and a new service over the same
 * credentials plays a later launch. The server's last mailed code is read back so tests can enter
 * the right or a wrong code.
 */
using TorvoDor.Models;
using TorvoDor.Services;
using TorvoDor.ViewModels;

namespace TorvoDor.Tests;

public class SignInTests(StubFixture stub) : IClassFixture<StubFixture>
{
    [Fact]
    public async Task EmailThenCodeSignsInAndTheNextLaunchStartsSignedIn()
    {
        var credentials = new MemoryCredentials();
        var auth = stub.NewAuth(credentials);
        var vm = new SignInViewModel(auth);
        var changes = 0;
        auth.StateChanged += () => changes++;

        vm.Email = StubFixture.Email;
        await vm.SubmitEmailAsync();
        Assert.Equal(SignInPhase.Code, vm.Phase);

        vm.Code = stub.Server.SignIn.LastCode(StubFixture.Email)!;
        await vm.SubmitCodeAsync();
        Assert.Null(vm.ErrorMessage);
        Assert.True(auth.IsSignedIn);
        // Exactly one StateChanged across both submits: sending the email alone does not raise it.
        Assert.Equal(1, changes);

        // A new service over the same credentials can be signed in only through what the first one
        // saved.
        var nextLaunch = stub.NewAuth(credentials);
        Assert.True(nextLaunch.IsSignedIn);
        Assert.Equal(StubFixture.Email, nextLaunch.UserEmail);
        Assert.False(string.IsNullOrEmpty(await nextLaunch.GetSessionTokenAsync()));

        await nextLaunch.SignOutAsync();
        // Sign-out leaves nothing in the credentials that lets a later launch start signed in.
        Assert.False(stub.NewAuth(credentials).IsSignedIn);
    }

    [Fact]
    public async Task UnknownEmailGivesNoAccount()
    {
        var vm = new SignInViewModel(stub.NewAuth(new MemoryCredentials())) { Email = "stranger@example.com" };
        await vm.SubmitEmailAsync();
        Assert.Equal(SignInPhase.NoAccount, vm.Phase);
    }

    [Fact]
    public async Task WrongCodeShowsErrorAndStaysInCode()
    {
        var auth = stub.NewAuth(new MemoryCredentials());
        var vm = new SignInViewModel(auth) { Email = StubFixture.Email };
        await vm.SubmitEmailAsync();
        var right = stub.Server.SignIn.LastCode(StubFixture.Email)!;

        // Picks a code that can't match: 111111 if the mailed code is 000000, otherwise 000000.
        vm.Code = right == "000000" ? "111111" : "000000";
        await vm.SubmitCodeAsync();

        Assert.Equal(SignInPhase.Code, vm.Phase);
        Assert.Equal("Incorrect code.", vm.ErrorMessage);
        Assert.False(auth.IsSignedIn);
    }

    [Fact]
    public async Task EmptyEmailSendsNothingAndBadKeyFailsOnlyTheAttempt()
    {
        var unreachable = new ClerkConfig(new Uri("http://127.0.0.1:9/"));
        var vm = new SignInViewModel(new ClerkAuthService(new ClerkClient(unreachable, ClerkClient.CreateHttpClient(), new MemoryCredentials()), new MemoryCredentials()));
        // Email was never set, so the empty-email message is expected rather than any connection
        // error.
        await vm.SubmitEmailAsync();
        Assert.Equal("Enter your email address.", vm.ErrorMessage);

        var placeholder = ClerkConfig.Parse("pk_live_YOUR_CLERK_PUBLISHABLE_KEY");
        Assert.Null(placeholder.FrontendApi);
        var credentials = new MemoryCredentials();
        vm = new SignInViewModel(new ClerkAuthService(new ClerkClient(placeholder, ClerkClient.CreateHttpClient(), credentials), credentials)) { Email = StubFixture.Email };
        // Parse gave no FrontendApi, so this attempt fails with the config's own Error and stays
        // in the Email phase.
        await vm.SubmitEmailAsync();
        Assert.Equal(SignInPhase.Email, vm.Phase);
        Assert.Equal(placeholder.Error, vm.ErrorMessage);
    }
}

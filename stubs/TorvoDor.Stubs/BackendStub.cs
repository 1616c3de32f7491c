namespace TorvoDor.Stubs;

/// <summary>
/// Stand-in for the assistant backend's WebSocket (written with the live-link work).
/// </summary>
public sealed class BackendStub
{
    public BackendStub(SignInStub signIn, string interviewsFile) { }

    public void Map(WebApplication app) { }
}

namespace TorvoDor.Stubs;

/// <summary>
/// Hosts both stand-ins on one loopback port. Tests start it in-process and read the mailed codes
/// and the received audio from it.
/// </summary>
public sealed class StubServer : IAsyncDisposable
{
    private readonly WebApplication _app;

    public string BaseUrl { get; }
    public SignInStub SignIn { get; }
    public BackendStub Backend { get; }

    private StubServer(WebApplication app, string baseUrl, SignInStub signIn, BackendStub backend)
    {
        _app = app;
        BaseUrl = baseUrl;
        SignIn = signIn;
        Backend = backend;
    }

    /// <summary>
    /// Starts on 127.0.0.1 at the port (0 picks a free one), knowing the given email addresses.
    /// </summary>
    public static async Task<StubServer> StartAsync(int port, IEnumerable<string> emails)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        app.UseWebSockets();
        var signIn = new SignInStub(emails);
        var backend = new BackendStub(signIn, Path.Combine(AppContext.BaseDirectory, "interviews.json"));
        signIn.Map(app);
        backend.Map(app);
        await app.StartAsync();
        var address = app.Urls.First();
        return new StubServer(app, address, signIn, backend);
    }

    public Task WaitForShutdownAsync() => _app.WaitForShutdownAsync();

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();
}

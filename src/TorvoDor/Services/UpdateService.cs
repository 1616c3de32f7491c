namespace TorvoDor.Services;

/// <summary>
/// Checks the Velopack feed and downloads an update in the background. An app not installed
/// through Velopack, no update, or a failed check or download ends quietly without the callback,
/// since App starts the check without awaiting it.
/// </summary>
public class UpdateService : IUpdateService
{
    private readonly IVelopackAdapter _velopack;

    public UpdateService(string feedUrl) : this(new VelopackAdapter(feedUrl)) { }

    internal UpdateService(IVelopackAdapter velopack)
    {
        _velopack = velopack;
    }

    /// <summary>
    /// Calls onUpdateReady once, and only when a download finished.
    /// </summary>
    public async Task CheckAndDownloadAsync(Action onUpdateReady)
    {
        try
        {
            if (await _velopack.CheckAndDownloadAsync())
                onUpdateReady();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[Update] Check failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Applies the downloaded update; the process exits and the new version starts.
    /// </summary>
    public void ApplyAndRestart() => _velopack.ApplyUpdatesAndRestart();
}

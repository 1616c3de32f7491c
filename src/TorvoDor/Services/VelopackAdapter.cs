using Velopack;

namespace TorvoDor.Services;

/// <summary>
/// IVelopackAdapter over Velopack's UpdateManager for the given feed.
/// </summary>
internal class VelopackAdapter : IVelopackAdapter
{
    private readonly UpdateManager _manager;
    private UpdateInfo? _downloaded;

    public VelopackAdapter(string feedUrl)
    {
        _manager = new UpdateManager(feedUrl);
    }

    /// <summary>
    /// False when the app is not installed through Velopack or the feed has nothing newer; true
    /// once the newer release is downloaded.
    /// </summary>
    public async Task<bool> CheckAndDownloadAsync()
    {
        if (!_manager.IsInstalled) return false;
        var update = await _manager.CheckForUpdatesAsync();
        if (update == null) return false;
        await _manager.DownloadUpdatesAsync(update);
        _downloaded = update;
        return true;
    }

    public void ApplyUpdatesAndRestart()
    {
        if (_downloaded != null)
            _manager.ApplyUpdatesAndRestart(_downloaded.TargetFullRelease);
    }
}

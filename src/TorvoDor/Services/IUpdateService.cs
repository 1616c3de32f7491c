using System;
using System.Threading.Tasks;

namespace TorvoDor.Services;

/// <summary>
/// Handles auto-updates.
/// </summary>
public interface IUpdateService
{
    /// <summary>
    /// Check for updates and download if available. Calls onUpdateReady when the download is complete.
    /// </summary>
    Task CheckAndDownloadAsync(Action onUpdateReady);

    /// <summary>
    /// Apply the downloaded update and restart.
    /// </summary>
    void ApplyAndRestart();
}

using System.Threading.Tasks;

namespace TorvoDor.Services;

/// <summary>
/// Abstraction over the Velopack SDK.
/// </summary>
internal interface IVelopackAdapter
{
    /// <summary>
    /// Keeps Velopack calls behind an internal interface so the update service can be given another
    /// implementation.
    /// </summary>
    Task<bool> CheckAndDownloadAsync();
    void ApplyUpdatesAndRestart();
}

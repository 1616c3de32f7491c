namespace TorvoDor.Models;

/// <summary>
/// Members take implicit values 0, 1, 2 in declaration order, so inserting one before an existing
/// member shifts its number.
/// </summary>
public enum AudioCaptureMode
{
    Vad,
    Continuous,
    RawStreaming
}

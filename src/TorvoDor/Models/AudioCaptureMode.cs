namespace TorvoDor.Models;

/// <summary>
/// Members take implicit values 0, 1, 2 in declaration order, so inserting one before an existing
/// member shifts its number.
/// </summary>
public enum AudioCaptureMode
{
    /// <summary>
    /// The interview's mode: system audio runs through voice-activity detection.
    /// </summary>
    Vad,
    /// <summary>
    /// The overlay's system toggle: system audio goes out in chunks without speech start or stop.
    /// </summary>
    Continuous,
    RawStreaming
}

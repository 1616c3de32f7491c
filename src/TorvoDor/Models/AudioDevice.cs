namespace TorvoDor.Models;

/// <summary>
/// An audio endpoint as the audio settings page lists it; the combo boxes show its Name.
/// </summary>
public record AudioDevice(string Id, string Name, bool IsDefault)
{
    public override string ToString() => Name;
}

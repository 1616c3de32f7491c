/*
 * Lists audio input and output devices for the page to bind to, and saves the Id of the device
 * picked in either combo box as an app setting.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using TorvoDor.Models;
using TorvoDor.Services;
using System.Collections.Generic;

namespace TorvoDor.Views.Pages;

public sealed partial class AudioSettingsPage : Microsoft.UI.Xaml.Controls.Page
{
    /// <summary>
    /// Both lists are filled once, as the page is constructed, so devices connected later appear
    /// only on a new page instance.
    /// </summary>
    public List<AudioDevice> InputDevices { get; } = AudioCaptureService.GetInputDevices();
    public List<AudioDevice> OutputDevices { get; } = AudioCaptureService.GetOutputDevices();

    public AudioSettingsPage()
    {
        this.InitializeComponent();
    }

    private void MicCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection is null and fails this check, so the stored setting keeps its
        // previous value.
        if (MicCombo.SelectedItem is AudioDevice device)
        {
            App.Database.SetSetting("mic_device_id", device.Id);
        }
    }

    private void OutputCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (OutputCombo.SelectedItem is AudioDevice device)
        {
            App.Database.SetSetting("output_device_id", device.Id);
        }
    }
}

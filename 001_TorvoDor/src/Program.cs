using System;
using Microsoft.UI.Xaml;
using Velopack;
using WinRT;

namespace TorvoDor;

internal class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // Velopack must run first, since install and update hooks may act and exit before any UI
        // starts.
        VelopackApp.Build().Run();
        // COM wrappers are set up before WinUI starts so WinRT interop works.
        ComWrappersSupport.InitializeComWrappers();
        Application.Start(_ => new App());
    }
}

using System;
using System.Threading;
using Microsoft.UI.Dispatching;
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
        // The Main that the XAML compiler would write installs the UI thread's synchronization
        // context, so code after an await in a handler resumes on the UI thread.
        Application.Start(_ =>
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
            new App();
        });
    }
}

using Microsoft.AspNet.SignalR;
using Owin;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    /// <summary>
    /// Stand-in for SignalR.Core's OWIN binding (Owin.OwinExtensions.MapSignalR). The served
    /// SignalR.Core binds it to the strong-named Owin assembly, which no registry serves, so it
    /// cannot take the unsigned Owin stand-in (stubs/Owin) that the stand-in OWIN host hands to
    /// SignalRStartup. Declared in the startup's own namespace, so its call binds here first. It
    /// hands the hub configuration to the app builder under its path; the stand-in host opens no
    /// listener, so no phone reaches the hub through it.
    /// </summary>
    public static class SignalRAppBuilderExtensions
    {
        public static IAppBuilder MapSignalR(this IAppBuilder app, string path, HubConfiguration configuration)
        {
            return app.Use(configuration, path);
        }
    }
}

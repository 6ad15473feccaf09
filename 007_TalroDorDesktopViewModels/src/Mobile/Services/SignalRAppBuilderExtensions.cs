// Stand-in for SignalR.Core's OWIN binding (Owin.OwinExtensions.MapSignalR). The served SignalR.Core binds it to
// the strong-named Owin assembly, which no registry serves, so it cannot take the unsigned Owin stand-in
// (stubs/Owin) that the stand-in OWIN host (stubs/Microsoft.Owin.Hosting) hands to SignalRStartup. Declared in the
// startup's own namespace, so SignalRStartup's call binds here before the package's. It hands the hub
// configuration to the app builder under its path; the stand-in host opens no listener, so no phone reaches the
// hub through it.
using Microsoft.AspNet.SignalR;
using Owin;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public static class SignalRAppBuilderExtensions
    {
        public static IAppBuilder MapSignalR(this IAppBuilder app, string path, HubConfiguration configuration)
        {
            return app.Use(configuration, path);
        }
    }
}

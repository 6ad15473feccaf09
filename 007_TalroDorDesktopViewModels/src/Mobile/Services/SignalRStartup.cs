/*
 * Hosts the phones' SignalR endpoint in-process with OWIN. Start passes the URL and a trace
 * factory that writes to TextWriter.Null, then WebApp.Start runs Configuration, which sets global
 * SignalR limits, allows any origin, maps hubs at /signalr and registers a MobilePushService bound
 * to IcePhoneHub in Container. Disposing the returned object stops the host.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin.Hosting;
using Microsoft.Owin.Hosting.Tracing;
using Owin;
using TalroDor.Common;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using TalroDor.Mobile.Common.Services;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public class SignalRStartup
    {
        public void Configuration(IAppBuilder app)
        {
            // A dropped connection is given 300 seconds before SignalR treats it as disconnected.
            GlobalHost.Configuration.DisconnectTimeout = TimeSpan.FromSeconds(300);
            GlobalHost.HubPipeline.AddModule(new ErrorHandlingPipelineModule());
            // Incoming WebSocket messages are capped at 1024 × 1024 = 1,048,576 bytes.
            GlobalHost.Configuration.MaxIncomingWebSocketMessageSize = 1024 * 1024;
            app.UseCors(Microsoft.Owin.Cors.CorsOptions.AllowAll);
            app.MapSignalR("/signalr", new HubConfiguration() {EnableDetailedErrors = true});
            Container.SetObject(
                (object) new MobilePushService(GlobalHost.ConnectionManager.GetHubContext<IcePhoneHub, IIcePhoneHubClient>()));
        }

        public static IDisposable Start(string url)
        {
            StartOptions options = new StartOptions(url);
            options.Settings.Add(typeof(ITraceOutputFactory).FullName, typeof(NullTraceOutputFactory).AssemblyQualifiedName);
            return WebApp.Start<SignalRStartup>(options);
        }
    }

    public class NullTraceOutputFactory : ITraceOutputFactory
    {
        public TextWriter Create(string outputFile)
        {
            return TextWriter.Null;
        }
    }
}

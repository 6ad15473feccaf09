// Stand-in for Microsoft.Owin.Hosting (the OWIN web host, not served here and not rebuilt): Start
// runs the startup class's Configuration on an app builder that only keeps what it is given; no
// HTTP listener is opened.
using System;
using System.Collections.Generic;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions(string url)
        {
            Urls = new List<string> { url };
            Settings = new Dictionary<string, string>();
        }

        public IList<string> Urls { get; }

        public IDictionary<string, string> Settings { get; }
    }

    public static class WebApp
    {
        public static IDisposable Start<TStartup>(StartOptions options)
        {
            var app = new AppBuilder();
            app.Properties["host.Addresses"] = options.Urls;
            var startup = Activator.CreateInstance<TStartup>();
            typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) }).Invoke(startup, new object[] { app });
            return app;
        }

        private class AppBuilder : IAppBuilder, IDisposable
        {
            private readonly List<object> _middleware = new List<object>();

            public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

            public IAppBuilder Use(object middleware, params object[] args)
            {
                _middleware.Add(middleware);
                return this;
            }

            public object Build(Type returnType)
            {
                return null;
            }

            public IAppBuilder New()
            {
                return new AppBuilder();
            }

            public void Dispose()
            {
                _middleware.Clear();
            }
        }
    }
}

// Stand-in for Microsoft.Owin.Cors (not served here): the allow-all cross-origin option and the
// UseCors step that hands it to the app builder.
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public static readonly CorsOptions AllowAll = new CorsOptions { AllowAnyOrigin = true };

        public bool AllowAnyOrigin { get; set; }
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(options);
        }
    }
}

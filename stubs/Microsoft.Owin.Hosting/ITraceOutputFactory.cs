// Stand-in for Microsoft.Owin.Hosting's trace output factory contract (see WebApp.cs).
using System.IO;

namespace Microsoft.Owin.Hosting.Tracing
{
    public interface ITraceOutputFactory
    {
        TextWriter Create(string outputFile);
    }
}

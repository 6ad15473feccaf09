// Stand-in for the Owin package's IAppBuilder (the OWIN startup interface), which no registry serves
// here: the members that the startup code and the served SignalR and Microsoft.Owin assemblies call.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        IAppBuilder Use(object middleware, params object[] args);

        object Build(Type returnType);

        IAppBuilder New();
    }
}

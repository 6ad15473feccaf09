// Stand-in for StarMicronics.StarIO's PortException: a port could not be opened or used.
using System;

namespace StarMicronics.StarIO
{
    public class PortException : Exception
    {
        public PortException(string message) : base(message)
        {
        }
    }
}

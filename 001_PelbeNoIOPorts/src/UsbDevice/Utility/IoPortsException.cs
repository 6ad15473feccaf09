/*
 * Exception type for this library, derived from ApplicationException with the usual message,
 * inner-exception and serialization constructors. The parameterless constructor supplies a fixed
 * message string.
 */
using System;
using System.Runtime.Serialization;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    [Serializable]
    public class IoPortsException : ApplicationException
    {
        public IoPortsException() : base("CombatWindowsViewModelsException")
        {
        }

        public IoPortsException(string message) : base(message)
        {
        }

        public IoPortsException(string message, Exception inner) : base(message, inner) { }

        protected IoPortsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

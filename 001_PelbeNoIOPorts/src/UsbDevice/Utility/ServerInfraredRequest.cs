/*
 * Asks a device on a serial line whether it is present. It pulses DTR high then low, waits 100
 * milliseconds, and then sends a ServerAreYouThere command over the same communicator.
 */
using System.Threading;
using PelbeNo.IO.Ports.Infrared.Commands;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class ServerInfraredRequest
    {
        private readonly ISerialPortCommunicator _serialPortCommunicator;

        public ServerInfraredRequest(ISerialPortCommunicator serialPortCommunicator) => _serialPortCommunicator = serialPortCommunicator;

        public void Send()
        {
            _serialPortCommunicator.SetDTR(true);

            _serialPortCommunicator.SetDTR(false);

            Thread.Sleep(100);

            new ServerAreYouThere(_serialPortCommunicator).Send();
        }
    }
}

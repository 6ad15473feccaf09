/*
 * Keeps a process-wide list of serial port communicators whose RTS line has been raised, so Print
 * can report each port and its RTS state. Constructing an instance sets RTS, subscribes to the
 * port's lost-connection event and registers the instance in the list. The event handler removes
 * the instance again under a lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class ModeComDevice
    {
        private static readonly List<ModeComDevice> _modeComDevices;
        private static readonly object Lock;
        private readonly ISerialPortCommunicator _serialPortCommunicator;

        static ModeComDevice()
        {
            ModeComDevice.Lock = new object();
            ModeComDevice._modeComDevices = new List<ModeComDevice>();
        }

        public ModeComDevice(ISerialPortCommunicator serialPortCommunicator)
        {
            _serialPortCommunicator = serialPortCommunicator;
            _serialPortCommunicator.SetRTS(true);
            _serialPortCommunicator.LostPortConnection += _serialPortCommunicator_LostPortConnection;
            ModeComDevice._modeComDevices.Add(this);
        }

        public static void Add(ISerialPortCommunicator serialPortCommunicator)
        {
            // The new instance is not returned; the static list and the event subscription keep it
            // reachable.
            new ModeComDevice(serialPortCommunicator);
        }

        public static string Print()
        {
            // Joins the entries with two spaces, each in the form Port: name RTS: state.
            return string.Join("  ", ModeComDevice._modeComDevices.Select<ModeComDevice, string>((x => $"Port: {x._serialPortCommunicator.ComPort} RTS: {x._serialPortCommunicator.RTS}")));
        }

        private void _serialPortCommunicator_LostPortConnection(object sender, PortConnectionEventArgs e)
        {
            lock (ModeComDevice.Lock)
                ModeComDevice._modeComDevices.Remove(this);
        }
    }
}

/*
 * Minimal serial port: its name, a write method, and events for received XBee data and lost
 * connections.
 */
using System;

namespace PelbeNo.IO.Ports
{
    public interface ISerialPort
    {
	    string PortName { get; }

	    void Write(byte[] buffer, int i, int length);

	    event EventHandler<XbeeEventArgs> MessageRecieved;
	    event EventHandler<XbeeEventArgs> LostConnection;
    }
}
